/*
 * Pauses level animators, turns off the gameplay camera and hides the game UI while a cutscene
 * plays, then restores them in reverse order.
 */
using UnityEngine;


public class CinemaInGame : MonoBehaviour, CinemaInterface {

	public void StartAction() {
		LevelManger.Instance.SetStopAnimator(true);
		CameraManager.Instance.gameObject.SetActive(false);
		Singleton<UIManager>.mInstance.panelGame.HideAllUI(true);
	}

	public void EndAction() {
		Singleton<UIManager>.mInstance.panelGame.HideAllUI(false);
		CameraManager.Instance.gameObject.SetActive(true);
		LevelManger.Instance.SetStopAnimator(false);
	}
}
