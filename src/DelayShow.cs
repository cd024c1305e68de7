/*
 * On enable, hides every object in every group, then shows the groups in order as their delays
 * pass. Time is either scaled or real.
 */
using UnityEngine;

public class DelayShow : MonoBehaviour {
    [System.Serializable]
    public class ShowObjs {
        public GameObject[] showObjs;
        public float delayTime;
    }

    public ShowObjs[] showObjs;

    float lastTime;

    ShowObjs curShowObj;
    int curIndex;

    public bool isUnscalTime;
    float nowTime;

    void OnEnable() {
        if (isUnscalTime) {
            lastTime = Time.realtimeSinceStartup;
        }
        else {
            // lastTime is set only here, so each group's delay counts from the enable and not from
            // the previous group. Delays of 1 and 3 show the groups at 1 s and 3 s.
            lastTime = Time.time;
        }

        for (int i = 0; i < showObjs.Length; i++) {
            for (int j = 0; j < showObjs[i].showObjs.Length; j++) {
                showObjs[i].showObjs[j].SetActive(false);
            }
        }

        // With no groups, curShowObj keeps its old value, and Update idles while it is null.
        if (showObjs.Length > 0) {
            curIndex = 0;
            curShowObj = showObjs[curIndex];
        }
    }

    void Update() {
        if (curShowObj == null) return;

        if (isUnscalTime) {
            nowTime = Time.realtimeSinceStartup;
        }
        else {
            nowTime = Time.time;
        }

        if (nowTime - lastTime > curShowObj.delayTime) {
            for (int i = 0; i < curShowObj.showObjs.Length; i++) {
                curShowObj.showObjs[i].SetActive(true);
            }

            if (curIndex == showObjs.Length - 1) {
                curShowObj = null;
                return;
            }

            // At most one group is shown per frame.
            curIndex++;
            curShowObj = showObjs[curIndex];
        }
    }
}
