/*
 * Once at Start, shows StrictUITfs and hides EasyUITfs when DataManager.Instance.ShowBtUI is true,
 * the reverse when false; later flag changes are not picked up.
 */
using UnityEngine;

public class ShowBtUIControl : MonoBehaviour {
    public Transform[] StrictUITfs;
    public Transform[] EasyUITfs;

	void Start ()
    {
        for (int i = 0; i < StrictUITfs.Length; i++)
        {
            StrictUITfs[i].gameObject.SetActive(DataManager.Instance.ShowBtUI);
        }
        for (int j = 0; j < EasyUITfs.Length; j++)
        {
            EasyUITfs[j].gameObject.SetActive(!DataManager.Instance.ShowBtUI);
        }
    }
}
