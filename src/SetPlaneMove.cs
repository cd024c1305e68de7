/*
 * Starts every listed MovePlane in order; each applies its own delay.
 */
using UnityEngine;

public class SetPlaneMove : MonoBehaviour
{
    public MovePlane[] movePlaneTfs;

    public void SetMove()
    {
        for (int i = 0; i < movePlaneTfs.Length; i++ )
        {
            movePlaneTfs[i].SetMove();
        }


    }
}
