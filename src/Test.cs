/*
 * Each time the object is enabled, adds num of item a through DataManager.AddGameItem.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public ItemIdEnum a;
    public int num;

	void OnEnable () {

        DataManager.Instance.AddGameItem(a, num);
	}
}
