/*
 * TipInfo describes one tutorial hint, and FingerTip shows it. SetFinger toggles the highlight,
 * clones a text bubble under the given parent and plays the hint's voice clip. Disabling a
 * FingerTip stops that voice, destroys the bubble and destroys the FingerTip's own GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TipInfo {
    public Transform FingerParent;
    public bool showLight = false;

    public string tip;
    public Transform TipParent;
    public Transform TipBrother;
    public Vector3 tipPos = Vector3.zero;
    public AudioClip audioClip;
    public float destoryTm = -1;
}

public class FingerTip : MonoBehaviour {

    public Transform teachLightTF;
    public GameObject tipObj;

    private GameObject tipClone;

    TipInfo curTipInfo;
    public void SetFinger(TipInfo tipInfo) {
        if (!gameObject.activeInHierarchy) return;
        tipClone = null;
        curTipInfo = tipInfo;
        teachLightTF.gameObject.SetActive(curTipInfo.showLight);
        // With no tip text, no bubble is cloned and no clip plays; only the highlight changes.
        if (string.IsNullOrEmpty(curTipInfo.tip)) return;
        tipClone = GameObject.Instantiate(tipObj, Vector3.zero, Quaternion.identity) as GameObject;
        tipClone.transform.SetParent(curTipInfo.TipParent);
        tipClone.transform.localPosition = curTipInfo.tipPos;
        tipClone.transform.localScale = Vector3.one;
        if (curTipInfo.TipBrother) {
            // Places the bubble directly after TipBrother among its siblings; for example, a
            // brother at index 3 puts the bubble at 4.
            tipClone.transform.SetSiblingIndex(curTipInfo.TipBrother.GetSiblingIndex()+1);
        }
       tipClone.GetComponentInChildren<Text>().text = curTipInfo.tip;

        SoundManager.self.SetPlaySpeakAC(curTipInfo.audioClip);

    }
    private void OnDisable()
    {
        if (curTipInfo != null && curTipInfo.audioClip != null)
        {
            SoundManager.self.SetStopSpeakAC();
        }

        // Disabling is final: the whole object is destroyed, not just hidden.
        if (tipClone)
            GameObject.Destroy(tipClone);
        GameObject.Destroy(gameObject);
    }
}
