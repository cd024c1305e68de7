/*
 * Serializable data for one dialog bubble, holding its speaker role, text and display delay.
 */
using System;
using UnityEngine;
using DG.Tweening;
/// <summary>
///对白气泡 
/// </summary>
[Serializable]
public class DialogDetails
{
    public DialogRole roleType;
    public string dialogTx;
    public float delaytime = 5f;//显示持续时间
}
