/*
 * Each time it is enabled, points guidingLine at target and switches its own object off after
 * guidingLine.speed seconds. While active, it can also keep facing lookatTarget.
 */
using UnityEngine;

/// <summary>
/// 设置引导脚本
/// </summary>
public class SetGuide : MonoBehaviour
{
    /// <summary>
    /// 引导线
    /// </summary>
    public GuidingLine guidingLine;

    /// <summary>
    /// 看向该物体
    /// </summary>
    public Transform target;

    /// <summary>
    /// 是否看向目标
    /// </summary>
    public bool isLookat;

    /// <summary>
    /// 需要看向的目标
    /// </summary>
    [VisibilityWithBool("isLookat", true)]
    public Transform lookatTarget;
    

    private Transform thisTF;

    void Awake()
    {
        thisTF = transform;
    }

    void OnEnable()
    {
        guidingLine.SetGuide(target);

        Tool.SetCoroutine(this, () =>
        {
            gameObject.SetActive(false);
        }, guidingLine.speed);
    }

    void Update()
    {
        if (!isLookat)
        {
            return;
        }

        // LookRotation uses the full 3D offset, so the object also tilts up or down toward the
        // target.
        thisTF.rotation = Quaternion.LookRotation(lookatTarget.position - thisTF.position);
    }
}
