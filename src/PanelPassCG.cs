using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PanelPassCG : MonoBehaviour {
	public Button btnPassCG;

	// Use this for initialization
	void Start () {
		EventTriggerListener.Get(btnPassCG.gameObject).SetEventHandle ( EnumTouchEventType.OnClick, OnButtonClick);
		// A loading panel left open by the scene change is closed here; the check avoids closing
		// one that is not open.
		if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelLoading)) {
			Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelLoading);
		}
	}

	private void OnButtonClick( GameObject go, object _args, params object[] _params ) {
		if (go == btnPassCG.gameObject) {
			OnClickPassCG ();
		}
	}

	public void OnClickPassCG(){
		LevelManger.Instance.cinemaMgrPlaying.QuitCG ();
	}

	public void PassCG(){
		StartCoroutine (StartGoBackCapter ());
	}

	/// <summary>
	/// Runs as a coroutine so the panel can wait for the "Clear" scene load to finish before it
	/// swaps panels; the selection panel and background music are restored only after the load
	/// completes.
	/// </summary>
	private IEnumerator StartGoBackCapter(){
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelLoading);
		// Pooled UI is hidden before the load so nothing from the cutscene stays visible over the
		// loading screen.
		DataManager.Instance.UIPool.SetHideAll ();
		Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelLoading).GetComponent<PanelLoading> ().StartLoadScene ("Clear"));
		yield return LoadCoroutine;
		if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelLoading)) {
			Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelLoading);
		}
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelPassCG);
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelSelectAoteman);
		SoundManager.self.SetPlayBgAC (SoundManager.self.bg_miracal);
	}
}
