/*
 * Wires the back button and each character button to one click handler, tagging each character
 * button with its array index, then forwards clicks to the boss challenge panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlBossChallenge : MonoBehaviour {

	public PanelBossChallenge panelBossChallenge;
	public Button btnBack;
	public Button[] btnCharacter;

	void Start () {
		EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		for (int i = 0; i < btnCharacter.Length; i++) {
			EventTriggerListener.Get(btnCharacter[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick,i);
		}
	}

	void OnButtonClick(GameObject go,object _args,params object[] _params){
		if(go == btnBack.gameObject){
			panelBossChallenge.OnClickBack();
		}else if(go == btnCharacter[(int)_params[0]].gameObject){
			panelBossChallenge.OnClickCharacter((int)_params[0]);
		}
	}
}
