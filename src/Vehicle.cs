using UnityEngine;
using DG.Tweening;

/// <summary>
/// The vehicle the player rides in racing levels. Once it may move it drives forward along z at
/// speed; the player sits on it and steers it faster or slower.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public static Vehicle Instance;

    public float normalSpeed = 5f;
    public float addSpeed = 8f;
    public float reduceSpeed = 3f;
    public Animator animator;

    [System.NonSerialized]
    public float speed;
    [System.NonSerialized]
    public Transform thisTF;
    /// <summary>
    /// Spring path being followed, null when driving.
    /// </summary>
    [System.NonSerialized]
    public Transform pathTF;
    [System.NonSerialized]
    public Tween moveTween;

    [System.NonSerialized]
    public bool isColliderLeft;
    [System.NonSerialized]
    public bool isColliderRight;
    /// <summary>
    /// Set while a spring path moves the vehicle; the player's steering is ignored then.
    /// </summary>
    [System.NonSerialized]
    public bool isDiscontrol;
    [System.NonSerialized]
    public bool isWillDead;

    private bool isCanMove;

    void Awake()
    {
        Instance = this;
        thisTF = transform;
        speed = normalSpeed;
    }

    void Update()
    {
        // A path tween moves it while isDiscontrol is set.
        if (!isCanMove || isDiscontrol || isWillDead)
        {
            return;
        }
        thisTF.position += new Vector3(0, 0, speed * Time.deltaTime);
    }

    public void SetAddSpeed()
    {
        speed = addSpeed;
    }

    public void SetReduceSpeed()
    {
        speed = reduceSpeed;
    }

    public void SetNormalSpeed()
    {
        speed = normalSpeed;
    }

    /// <summary>
    /// Called when the player first lands on it: it starts driving.
    /// </summary>
    public void SetCanMove()
    {
        isCanMove = true;
        SetAnimation(VehicleStateType.Run);
    }

    public void SetAnimation(VehicleStateType type)
    {
        animator.SetInteger("StateI", (int)type);
    }
}
