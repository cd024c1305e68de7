/*
 * Adds bite flags and a knockback force to Enemy; SetBite, called from TongueAttack, sets
 * isFlutter, which SkillDog later turns into a FindTarget chase.
 */
using UnityEngine;
public class Dog : Enemy
{
    [System.NonSerialized]
    public bool isFlutter;
    [System.NonSerialized]
    public bool isFindTarget;
    public Vector3 hurtForce= new Vector3(0,2,-5);

    protected override void InitData()
    {
        isFlutter = false;
        isFindTarget = false;
        // Subclass hook; it runs after both flags are reset.
        DogInit();
    }

    protected virtual void DogInit()
    { }

    public void SetBiteOver()
    {
        ChangeStateOut(StateType.BiteOver);
    }

    public void SetBiteHurt()
    {
        // hurtForce.z scales the facing direction (default -5, so backwards) and hurtForce.y
        // lifts; hurtForce.x is not used here.
        var tempF = curTransform.forward.normalized * hurtForce.z + Vector3.up * hurtForce.y;
        AddForce(tempF);
        ChangeStateOut(StateType.BiteHurt);
    }

    public void SetBite()
    {
        isFlutter = true;
    }
}
