/*
 * Plays the door's Open or Close animator state, with an optional sound. IsPosition is not read
 * here; it is the turn flag that Organ switches flip.
 */
using UnityEngine;
using System;

/// <summary>
/// 门得脚本
/// </summary>
public class OrganDoor : MonoBehaviour
{
    [Tooltip("门开启系统音效")]
    public AudioClip organDoorAudio;

    [Tooltip("门动画表现")]
    public Animator doorAnimator;
    
    /// <summary>
    /// 门的位置
    /// </summary>
    [NonSerialized]
    public bool IsPosition = true;


    /// <summary>
    /// 设置门的移动
    /// </summary>
    public void SetDoorMove(bool isOpen)
    {
        if (isOpen)
        {
            doorAnimator.Play("Open");
        }
        else
        {
            doorAnimator.Play("Close");
        }

        if (organDoorAudio != null)
        {
            SoundManager.self.SetEffectAC(organDoorAudio);
        }
    }
}
