/*
 * On enable, lets the current QTE boss, if there is one, fall by setting isCanBossDown.
 */
using UnityEngine;

/// <summary>
/// boss击飞（允许下落）
/// </summary>
public class SetBossDown : MonoBehaviour {
	
	void OnEnable()
    {
        if (Player.Instance.CurQTEs.CurQTEBoss)
        {
            Player.Instance.CurQTEs.CurQTEBoss.isCanBossDown = true;
        }
    }
}
