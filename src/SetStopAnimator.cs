/*
 * On enable, passes isStop to the level manager's SetStopAnimator. Disabling does not undo it.
 */
using UnityEngine;

public class SetStopAnimator : MonoBehaviour {
    public bool isStop;

	void OnEnable () {
        LevelManger.Instance.SetStopAnimator(isStop);
	}
	
    
}
