/*
 * Serializable catch settings: guard break, buff chance and type, hurt effect, animation speed
 * curve.
 */
using UnityEngine;
using System;
using GMGSDK;

[System.Serializable]
public class CatchData
{
    public bool isBound;
    public float attackBuffRate;
    public AttackBuff attackbuff;
    public HurtEffectType hurtEffectType;
    public AnimationCurve AnimationSpeedCure;
}
