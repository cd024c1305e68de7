/*
 * Marks one indicator point as selected; each point's first child is its normal look and its
 * second child its selected look.
 */
using UnityEngine;

public class SelectPoint : MonoBehaviour
{
    public Transform[] pointsTF;


    public void setPointIndex(int index)
    {
        hidePoints();
        // An index at or past the end leaves every point unselected.
        if (index < pointsTF.Length)
        {
            pointsTF[index].GetChild(0).gameObject.SetActive(false);
            pointsTF[index].GetChild(1).gameObject.SetActive(true);
        }
    }

    void hidePoints()
    {
        for (int i = 0; i < pointsTF.Length; i++)
        {
            pointsTF[i].GetChild(0).gameObject.SetActive(true);
            pointsTF[i].GetChild(1).gameObject.SetActive(false);
        }
    }
}
