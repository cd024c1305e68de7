/*
 * Runs one timed quick-time-event button. The spawner calls SetInit, which either schedules
 * Disappear after continueTime or, in the first-run tutorial (savePassChapterI < 0 and
 * isFirstQte), switches the ring animator to Normal update mode and sets no timeout. A click marks
 * every GamePanel.currentButton entry with this id as clicked, swaps the button for the hit effect
 * and hides the object after effectTime. When enough buttons are clicked, it asks the game panel
 * to continue. Disappear reports a failure only if the object is still active and unclicked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class ButtonQTE : MonoBehaviour {
	private int id;
	private float startTime;
	private float continueTime;

	public Button btnQTE;
	public GameObject effectQte;
	public float effectTime;
	public Animator circleAnimator;
	private bool isClick;

	void Start () {
		EventTriggerListener.Get (btnQTE.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
	}
	void OnEnable(){
		btnQTE.gameObject.SetActive (true);
		effectQte.SetActive (false);
		isClick = false;

	}

	void OnButtonClick(GameObject go,object _args,params object[] _params){
		if (go == btnQTE.gameObject) { 
			OnClickQTE ();
		}
	}

	public void OnClickQTE(){
		// Every entry with a matching id is flagged, so the clicked count below counts flagged
		// entries, not distinct ids.
		for (int i = 0; i < GamePanel.currentButton.Count; i++) {
			if (GamePanel.currentButton [i].id == id) {
				GamePanel.currentButton[i].hadClick = true;
			}
		}
		if (DataManager.Instance.savePassChapterI < 0&&DataManager.Instance.isFirstQte) {
			DataManager.Instance.SetEndTeach ();
			// Exactly one flagged entry means this is the tutorial's first click, which moves the
			// tutorial to its second button.
			if (GamePanel.currentButton.Where (q => q.hadClick == true).Count() == 1) {
				Singleton<UIManager>.mInstance.panelGame.SetQteBtn1 ();
			}
		}
		effectQte.SetActive (true);
		btnQTE.gameObject.SetActive (false);

		// The effect stays visible for effectTime seconds before the whole QTE object is
		// deactivated.
		Tool.SetCoroutine (this, () => {
			if (gameObject.activeInHierarchy) {
				gameObject.SetActive (false);
			}
		}, effectTime, true);
		// The tutorial finishes after two clicks; normal play needs as many clicks as there are
		// entries in qteButtonTime.
		if (DataManager.Instance.savePassChapterI < 0&&DataManager.Instance.isFirstQte) {
			if (GamePanel.currentButton.Where (q => q.hadClick == true).Count() == 2) {
				Singleton<UIManager>.mInstance.panelGame.BeforeSetQte ();
			}
		} else if(GamePanel.currentButton.Where(q=>q.hadClick==true).Count()==Singleton<UIManager>.mInstance.panelGame.qteButtonTime.Count()) {
			Singleton<UIManager>.mInstance.panelGame.BeforeSetQte ();
		}
		// Set last; Disappear checks it, so a timeout firing after a click does nothing.
		isClick = true;
	}

	// 每个QTE被实例化之后就设置
	public void SetInit(int id,float startTime,float continueTime){	
		this.id = id;
		this.startTime = startTime;
		this.continueTime = continueTime;
		if (DataManager.Instance.savePassChapterI < 0&&DataManager.Instance.isFirstQte) {
			circleAnimator.updateMode = AnimatorUpdateMode.Normal;
		} else {
			Tool.SetCoroutine(this, Disappear, continueTime, true);
		}
	}
	// 在设定的continueTime之后按钮消失
	public void Disappear(){
		// A timeout after a click, or after the object was hidden, must not call QTEFail.
		if (!gameObject.activeInHierarchy || isClick) {
			return;
		}
		Singleton<UIManager>.mInstance.panelGame.QTEFail ();
		gameObject.SetActive (false);
	}

}
