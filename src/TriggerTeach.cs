/*
 * Trigger volume that starts a tutorial step: when an object on the player or pet layer enters, it
 * tells the game panel to show triggerTeachEnum and then destroys itself. A BoxCollider is
 * required on the same object.
 */
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// 触发新手教学脚本的脚本，必须附带碰撞器，碰撞器必须是Trigger模式
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TriggerTeach : MonoBehaviour
{
    public TriggerTeachEnum triggerTeachEnum;
    void Awake()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == ConstData.PlayerLayer || other.gameObject.layer == ConstData.PetLayer)
        {
            Singleton<UIManager>.mInstance.panelGame.SetTeach(triggerTeachEnum);
            
            // Destroying the object means the step fires only on the first entry.
            Destroy(this.gameObject);
        }
        
    }
    
    /// <summary>
    /// With Conditional, calls to Check are compiled only when UNITY_EDITOR is defined.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    void Check()
    {
        if (gameObject.layer != ConstData.ShieldLayer)
        {
            UnityEngine.Debug.LogError(gameObject.name + "的layer层级设为Shield层");
        }
    }
}
