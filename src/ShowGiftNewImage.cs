/*
 * Once at Start, shows newUITfs and hides oldUITfs when DataManager.Instance.isjsGiftShowNewImage
 * is true, the reverse when false.
 */
using UnityEngine;

public class ShowGiftNewImage : MonoBehaviour {
    public Transform[] newUITfs;
    public Transform[] oldUITfs;

    void Start () {
		for(int i = 0; i < newUITfs.Length; i++)
        {
            newUITfs[i].gameObject.SetActive(DataManager.Instance.isjsGiftShowNewImage);
        }
        for(int j = 0; j < oldUITfs.Length; j++)
        {
            oldUITfs[j].gameObject.SetActive(!DataManager.Instance.isjsGiftShowNewImage);
        }
    }
}
