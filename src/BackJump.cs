/*
 * Serializable group of movement points, objects and effect points.
 */
using UnityEngine;

[System.Serializable]
public class BackJump
{
    public AnimaPoint[] MoveMents;
    public GameObject[] objects;
    public EffectPoint[] effectPoints;
}
