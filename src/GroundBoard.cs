/************************************************
 * 功能：
 * 该脚本设置在箱子平台上
 * 
 * 该脚本，在箱子平台上必须挂载BoxCollider组件，并且size值为(1,1,1)
 * 且，Layer设置成为ground
 ************************************************/

using UnityEngine;
using System.Diagnostics;
using System;

public class GroundBoard : MonoBehaviour 
{
	[NonSerialized]
	public int index;

    /// <summary>
    /// 弹跳块（左、右）当上面挂载EnemySpringPath脚本的情况下，会设置成为弹跳块，该脚本后面都会挂EnemySpringPath脚本
    /// </summary>
    /// 默认情况下都是null
    public EnemySpringPath springPathLeft;		
    public EnemySpringPath springPathRight;		

    /// <summary>
    /// 对于士兵，不会走弹跳块上的轨迹，会走绕弹跳块的轨迹。为了获得绕弹跳块的轨迹，需要该块的左下角点和右下角点的3D坐标
    /// </summary>
    [NonSerialized]
    public Vector3 pointLeft, pointRight;
    
    void Start()
    {
        // 将该块添加（存储）至当前关卡管理器中
        if(LevelManger.Instance != null)
            LevelManger.Instance.AddToBoards(this);

        // 左下角点和右下角点的3D坐标
        pointLeft = this.transform.position + new Vector3(0, transform.localScale.y / 2, -transform.localScale.z / 2);
        // Corners of the top face at the -z and +z ends: position (0,1,5) and scale (1,2,4) give
        // (0,2,3) and (0,2,7).
        pointRight = this.transform.position + new Vector3(0, transform.localScale.y / 2, transform.localScale.z / 2);

    }

    /// <summary>
    /// Calls to this method are compiled only when UNITY_EDITOR is defined.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    private void CheckSize()
    {
        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider == null)
        {
            UnityEngine.Debug.LogError(transform.name + "没有BoxCollider");
            return;
        }

        // A size of exactly one makes the collider match the transform's scale, which pointLeft
        // and pointRight assume.
        if(collider.size != Vector3.one)
            UnityEngine.Debug.LogError(transform.name + "的BoxCollider的size不为(1,1,1)");
    }

    [Conditional("UNITY_EDITOR")]
    private void CheckLayer()
    {
        // The check is compiled only when UNITY_EDITOR is defined, and it compares against
        // ConstData.GroundLayer.
        if(this.gameObject.layer != ConstData.GroundLayer)
        {
            UnityEngine.Debug.LogError(string.Format("屌丝，记得设置地面块{0}的层级为ground", this.gameObject.name));
        }
    }

 
// 查看是否将地面块的BoxCollider组件大小设置的适当，是否准确
    void OnDrawGizmos()
    {
        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider != null)
        {
            Gizmos.color = Color.red;
            // The cube is drawn at lossyScale, so it matches the collider only when size is
            // (1,1,1).
            Gizmos.DrawWireCube(collider.transform.position + collider.center,
                collider.transform.lossyScale);
        }
    }
}
