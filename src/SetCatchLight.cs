/*
 * On enable, either shows one catch lightning object per catch point of the caught enemy, or hides
 * all of them.
 */
using UnityEngine;

public class SetCatchLight : MonoBehaviour {
    public bool isShow;
	
	void OnEnable () {
        if (isShow && Player.Instance.catchEnemy != null)
        {
            // The loop count comes from the enemy's catchPoints but indexes catchLightingTfs, so
            // that array must be at least as long. Lights beyond the count are left as they were.
            for (int i = 0; i < Player.Instance.catchEnemy.catchPoints.Length; i++)
            {
                Player.Instance.catchLightingTfs[i].gameObject.SetActive(isShow);
            }
        }
        else
        {
            for (int i = 0; i < Player.Instance.catchLightingTfs.Length; i++)
            {
                Player.Instance.catchLightingTfs[i].gameObject.SetActive(false);
            }
        }
	}
}
