/*
 * Sets DataManager's isStopEnterMobileBack while this object is active and clears it again on
 * disable.
 */
using UnityEngine;

public class StopMobileBackEnter : MonoBehaviour {
	
	void OnEnable () {

        DataManager.Instance.isStopEnterMobileBack = true;
	}

    void OnDisable()
    {
        DataManager.Instance.isStopEnterMobileBack = false;
    }
}
