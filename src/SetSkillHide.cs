/*
 * When isHideWithTime is set, deactivates this object FireTime seconds after each enable. Awake
 * saves the inspector value so OnEnable can restore it, because Update counts the field down.
 */
using UnityEngine;

/// <summary>
/// 技能结束隐藏子节点
/// </summary>
public class SetSkillHide : MonoBehaviour
{

    public float FireTime;
    //子节点隐藏
    public bool isHideWithTime;

    float OriFireTimel;

    void Awake()
    {
        OriFireTimel = FireTime;
    }

    void OnEnable()
    {
        FireTime = OriFireTimel;
    }

    void Update()
    {
        // With isHideWithTime off, the object stays active until something else disables it.
        if (!isHideWithTime)
        {
            return;
        }
        FireTime -= Time.deltaTime;

        if (FireTime <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
