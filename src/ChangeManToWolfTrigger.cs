/*
 * Calls the game panel's OnClickKO(false) the first time a player-layer collider enters this
 * trigger while no pet is in use; after that the trigger does nothing.
 */
using UnityEngine;

/// <summary>
/// 变身概念
/// </summary>
public class ChangeManToWolfTrigger : MonoBehaviour
{
    /// <summary>
    /// Latched after firing and never cleared here.
    /// </summary>
    bool isOnTrigger;
    void OnTriggerEnter(Collider other)
    {        
        if (other.gameObject.layer == ConstData.PlayerLayer)
        {
            if (!isOnTrigger)
            {
                if (!LevelManger.Instance.CurIsUsePet)
                {
                    UIManager.mInstance.panelGame.OnClickKO(false);
                    isOnTrigger = true;
                }
            }
        }
    }
}
