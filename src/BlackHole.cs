using UnityEngine;

/// <summary>
/// Special-attack object that pulls roles in: inside holeRadius they are held on MiddleCenterTF.
/// </summary>
public class BlackHole : MonoBehaviour
{
    public Transform MiddleCenterTF;
    public float holeRadius = 1f;
}
