/*
 * One-shot trigger: the first Player to enter is sent moveType and goalTF's position, and isOn
 * blocks later entries.
 */
using UnityEngine;

/// <summary>
/// 剧情模式
/// </summary>
public class PlotMove : MonoBehaviour
{
    /// <summary>
    /// 剧情模式类型
    /// </summary>
    public PlotMoveType moveType;

    public Transform goalTF;

    bool isOn;

	void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Player>() != null && !isOn)
        {
            other.GetComponent<Player>().SetPlayerPlotMove(moveType, goalTF.position);

            isOn = true;
        }
    }
}
