/*
 * Runs the weapon screen for the current character, with three weapon slots per character. Curent
 * slot curWeapon plus curPlayerI index flat arrays: models, sprites and descriptions use
 * curPlayerI*3+slot, level lights use curPlayerI*2 (two per character), and unlock prices use
 * curPlayerI*2+slot-1 (only slots 1 and 2 have prices). Clicks route through OnButtonClick to
 * selection, buy/upgrade or close. Buy reads save data and config, spends coins or diamonds and
 * changes the save. UpdateDisplay then redraws everything from that state and equips the shown
 * weapon if it is owned. While enabled, the panel pushes a close action onto
 * UIManager.PanelAction.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelWeapon : MonoBehaviour {
	public Button btnBefore;
	public Button btnAfter;

	public Button btnBuy;
	public Button btnLevelUp;
	public Button btnClose;

	public Button[] btnWeapon;

	public Text textUpdate;
	public Text textName;
	public Text textLevel;
	public Text textDescript;

	public Image imgSabc;
	public Sprite[] spSabc;

	public Image imgWeaponSabc;
	public Sprite[] spSabcSmall;

	public Text[] property;
	public Text[] propertyAfter;

	public Image[] imgFill;
	public Image[] imgFillAfter;
	public Image[] imgChooseRect;
	public Image[] imgWeaponSelect;

	public Sprite[] spWeapon;

	public GameObject[] goWeaponLock;
	public GameObject[] gObjWeapon;
	public GameObject[] gObjWepLvLight;
	public GameObject[] gObjTick;

	public CostItemNum[] weaponCost;

	public GameObject gObjBuyDiamond;
	public Text textBuyDiamond;
	public GameObject gObJBuyGold;
	public Text textBuyGold;

	public Text textUpdateGold;

	public string[] scribe;

	/// <summary>
	/// Selected slot, 0 to 2 for this character.
	/// </summary>
	int curWeapon;
	/// <summary>
	/// Once set, Start keeps the slot that was already chosen instead of resetting it to the
	/// default.
	/// </summary>
	bool hasInitIndex;

	/// <summary>
	/// Config entry for the shown weapon at its current stage and level; Buy and UpdateDisplay both
	/// refresh it.
	/// </summary>
	Equip_Data currentWeapon;

	ItemIdEnum forItemId;

	void Start () {
		EventTriggerListener.Get (btnBefore.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnAfter.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnBuy.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnLevelUp.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnClose.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);

		for (int i = 0; i<btnWeapon.Length; i++) {

			// The slot index is passed as the extra parameter, so OnButtonClick can tell which
			// weapon button fired.
			EventTriggerListener.Get (btnWeapon [i].gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick, i);
		}

		// 界面出来的时候选中默认的武器
		if (!hasInitIndex && DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [(int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI].isHave) {
			
			// The equipped weapon is preselected only if it is owned; otherwise slot 0 is shown.
			curWeapon = (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI;
		} else if(!hasInitIndex){
			curWeapon = 0;
		}
		hasInitIndex = true;
		SelectManager.self.CloseRole ();

		// All weapon models are hidden first, so UpdateDisplay can turn on just the selected one.
		for (int i = 0; i<gObjWeapon.Length; i++) {
			gObjWeapon [i].SetActive (false);
		}
		UpdateDisplay ();
	}


	void OnEnable(){
		// The pushed close action is popped by OnDisable, so pushes and pops pair up stack-wise
		// with other panels.
		Singleton<UIManager>.mInstance.PanelAction.Add (() => {OnClickClose();});
	}
	void OnDisable(){
		if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
			Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count-1);
		}
	}

	void OnButtonClick(GameObject go, object _args,params object[] _params){
		// Buttons with no extra parameter give i = 0, so the last branch compares against
		// btnWeapon[0].
		int i = _params.Length == 0 ? 0 : (int)_params [0];
		if (go == btnBuy.gameObject) {
			OnClickBuy (true);
		} else if (go == btnLevelUp.gameObject) {
			OnClickBuy (false);
		} else if (go == btnClose.gameObject) {
			OnClickClose ();
		} else if (go == btnBefore.gameObject) {
			OnClickBefore ();
		} else if (go == btnAfter.gameObject) {
			OnClickAfter ();
		} else if (go == btnWeapon[i].gameObject) {
			OnClickChangeWeapon (i);
		}
	}

	public void OnClickBefore(){
		// Adding 2 mod 3 steps back through the three slots with wraparound: slot 0 goes to 2,
		// slot 2 goes to 1.
		OnClickChangeWeapon ((curWeapon + 2) % 3);
	}
	public void OnClickAfter(){
		OnClickChangeWeapon ((curWeapon + 1) % 3);
	}

	public void OnClickChangeWeapon(int i){
		// The old model is hidden before curWeapon changes, because its index depends on the old
		// slot.
		gObjWeapon [DataManager.Instance.curPlayerI * 3 + curWeapon].SetActive (false);
		curWeapon = i;
		hasInitIndex = true;
		UpdateDisplay ();
	}

	public void OnClickBuy(bool isBuy){
		string s = isBuy ? "购买按钮" : "升级按钮";
		Logment.Instance.SetPageLog (false, "武器界面", s, Singleton<UIManager>.mInstance.beforePanelName);

		// If the character itself is not owned, the character purchase dialog opens instead of
		// buying the weapon.
		if (!DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].isHave) {
			Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelIsBuy);
			PanelIsBuy isBuySc = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy> ();
			isBuySc.SetBuy (1, DataManager.Instance.curPlayerI, null,true, PanelType.PanelWeapon);
		} else {
			Buy (1);
		}

	}

	/// <summary>
	/// Buys or upgrades the selected weapon. The argument counts the popups still allowed: the
	/// first call passes 1. If money is short, a top-up popup opens with a retry action. When that
	/// action is invoked, it decrements the captured i and calls Buy(0), so a second shortfall
	/// returns quietly instead of opening another popup.
	/// </summary>
	void Buy(int i){
		System.Action action = () => {
			i -= 1;
			Buy(i);
		};

		// Same lookup as UpdateDisplay; currentWeapon's costCoin is the price of the next step.
		int weaponEnvId = DataManager.Instance.curPlayerI * 3 + curWeapon;
		forItemId = DataManager.Instance.GetWeaponItemId(DataManager.Instance.curPlayerI, curWeapon);
		int weaponStage = DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI;
		int weaponLv = DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel;
		currentWeapon = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv];

		// 如果该武器已解锁
		if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].isHave) {
			// Upgrading is allowed while slot 0 is below stage 3, or while the weapon's level is
			// under the levelLimit of the config entry for the equipped weapon (weaponI).
			// UpdateDisplay equips the shown owned weapon, so that entry usually belongs to
			// curWeapon.
			if (((curWeapon == 0 && DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI < 3) || 
				DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel < ConfigData.Instance ().equipConfigData [DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI] [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI].weaponStageI] [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)) {
				// 如果金币不足，弹出金币不足界面
				if (currentWeapon.costCoin > Payment.Instance.GetItem (ItemIdEnum.JinBi)) {
					// In the retry pass (i == 0), a remaining shortfall ends here with no popup.
					if (i == 0){
						return;
					}
					Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
					PanelTanChu tc = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
					// The popup receives the exact missing amount, for example costCoin 500 with
					// 320 coins held gives 180.
					tc.InitBuy (2, currentWeapon.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi), action, PanelType.PanelWeapon);

				} else if (curWeapon == 0 && DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI < 3 && DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel == 10) {
					// 如果金币足够升阶，则消耗金币升阶

					DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI += 1;
					DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel = 1;

					Payment.Instance.UseItem (ItemIdEnum.JinBi, currentWeapon.costCoin, forItemId, PanelType.PanelWeapon);

					Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelGetNew);
					Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGetNew).GetComponent<PanelGetNew> ().Init (3, null,0,curWeapon);
					UpdateDisplay ();
				} else {
					// Normal level-up: charge the current entry's costCoin, then raise the level
					// by one.
					Payment.Instance.UseItem (ItemIdEnum.JinBi, currentWeapon.costCoin, forItemId, PanelType.PanelWeapon);
					DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel++;
					UIStart.instance.WaitTips (this.transform,0);
					UpdateDisplay ();
				}

			}
		} else {
			// 如果该武器未解锁
			CostItemNum cost=weaponCost[DataManager.Instance.curPlayerI*2+curWeapon-1];

			// Currency is checked against the price's own type: coins use popup kind 2, diamonds
			// use kind 3.
			if (cost.itemType == ItemIdEnum.JinBi && cost.num > Payment.Instance.GetItem (ItemIdEnum.JinBi)) {
				if (i == 0){
					return;
				}
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
				PanelTanChu tc = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
				tc.InitBuy (2, cost.num - Payment.Instance.GetItem (ItemIdEnum.JinBi),action, PanelType.PanelWeapon);
			}
			else if (cost.itemType == ItemIdEnum.ZuanShi && cost.num > Payment.Instance.GetItem (ItemIdEnum.ZuanShi)) {
				if (i == 0){
					return;
				}
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
				PanelTanChu tc = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
				tc.InitBuy (3, cost.num - Payment.Instance.GetItem (ItemIdEnum.ZuanShi), action, PanelType.PanelWeapon);
			} else {
				// Ownership is set before payment and saved at once, then the reward panel opens
				// with mode 1 (unlock), compared with mode 0 after a stage-up.
				DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].isHave = true;
				Payment.Instance.UseItem (cost.itemType, cost.num, forItemId, PanelType.PanelWeapon);
				DataManager.Instance.SetSaveData ();
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelGetNew);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGetNew).GetComponent<PanelGetNew> ().Init (3, null,1,curWeapon);

				UpdateDisplay ();

			}
		}
		// Saves again on every path, including those that changed nothing.
		DataManager.Instance.SetSaveData ();
	}


	public void OnClickClose(){
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		// Save and power are updated before closing, so the screen returned to sees the new weapon
		// stats.
		DataManager.Instance.SetSaveData ();
		DataManager.Instance.GetPower ();
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelWeapon);

			// The return path depends on the screen that is open. With no failure panel, the game
			// continues by calling Dead, unless the revive prompt is showing. If there is no game
			// panel, the character selection panel opens. With a failure panel, the selection
			// camera is hidden and the panel is scaled back to 1.
			if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelFailure) == null) {
				if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel))
					{
						if(!Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf)
						{
						Singleton<UIManager>.mInstance.panelGame.Dead ();
						}
					}
					else
						Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelSelectAoteman);
		} else {
			SelectManager.self.cameraTf.gameObject.SetActive (false);
			Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelFailure).transform.localScale = new Vector3 (1, 1, 1);
		}
	}

	/// <summary>
	/// Redraws all widgets from save data and config, and equips the shown weapon if it is owned,
	/// so choosing an owned slot also equips it.
	/// </summary>
	public void UpdateDisplay(){
		int[] propertyBer=new int[2];
		int[] propertyAfterNum=new int[2];
		int[] propertyMax=new int[2];

		int weaponEnvId = DataManager.Instance.curPlayerI * 3 + curWeapon;
		forItemId = DataManager.Instance.GetWeaponItemId(DataManager.Instance.curPlayerI, curWeapon);
		int weaponStage = DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI;
		int weaponLv = DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel;
		currentWeapon = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv];

		if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].isHave) {
			btnBuy.gameObject.SetActive (false);
			btnLevelUp.gameObject.SetActive (true);

		} else {
			btnBuy.gameObject.SetActive (true);
			btnLevelUp.gameObject.SetActive (false);
		}

		// At the final level the buy and upgrade buttons are both hidden. This applies to slots 1
		// and 2 always, and to slot 0 only at stage 3.
		if (curWeapon != 0 || DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI == 3) {
			if(DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel == currentWeapon.levelLimit){
			btnBuy.gameObject.SetActive (false);
			btnLevelUp.gameObject.SetActive (false);
			}
		}

		textName.text = string.Format ("{0}",currentWeapon.name);
		textLevel.text = string.Format ("{0}:{1}", LocalizationManager.GetInstance.GetValue ("Level"), currentWeapon.level);
		propertyBer [0] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv].lifeAdd;
		propertyBer [1] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv].atkAdd;
		property [0].text = propertyBer [0].ToString ();
		property [1].text = propertyBer [1].ToString ();

		// At the level limit the next value equals the current one, so the "+" labels below go
		// empty.
		if (weaponLv == currentWeapon.levelLimit) {
			propertyAfterNum [0] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv].lifeAdd;
			propertyAfterNum [1] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv].atkAdd;
		} else {

			propertyAfterNum [0] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv+1].lifeAdd;
			propertyAfterNum [1] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [weaponLv+1].atkAdd;
		}
		if (propertyAfterNum [0] - propertyBer [0] == 0) {
			propertyAfter [0].text = string.Empty;
		} else {
			propertyAfter [0].text = string.Format ("+{0}", propertyAfterNum [0] - propertyBer [0]);
		}
		if (propertyAfterNum [1] - propertyBer [1] == 0) {
			propertyAfter [1].text = string.Empty;
		} else {
			propertyAfter [1].text = string.Format ("+{0}", propertyAfterNum [1] - propertyBer [1]);
		}
		// Bars are filled relative to this stage's max-level stats: lifeAdd 50 with a max of 200
		// fills 0.25.
		propertyMax [0] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [currentWeapon.levelLimit].lifeAdd;
		propertyMax [1] = ConfigData.Instance ().equipConfigData [weaponEnvId] [weaponStage] [currentWeapon.levelLimit].atkAdd;
		imgFill [0].fillAmount = propertyBer [0] * 1.0f / propertyMax [0];
		imgFill [1].fillAmount = propertyBer [1] * 1.0f / propertyMax [1];
		imgFillAfter [0].fillAmount = propertyAfterNum [0] * 1.0f / propertyMax [0];
		imgFillAfter [1].fillAmount = propertyAfterNum [1] * 1.0f / propertyMax [1];

		// The three slot icons come from this character's block in spWeapon, and only the chosen
		// slot gets its frame.
		for (int i = 0; i < 3; i++) {
			imgWeaponSelect [i].sprite = spWeapon [DataManager.Instance.curPlayerI * 3 + i];
			imgChooseRect [i].gameObject.SetActive (i == curWeapon);
		}
		gObjWeapon [DataManager.Instance.curPlayerI * 3 + curWeapon].SetActive (true);
		// 更新武器界面
		switch (curWeapon) {
		case 0:
			// Slot 0 at level 10 shows the stage-up label, matching the stage-up branch in Buy.
			if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponLevel == 10) {
				textUpdate.text = LocalizationManager.GetInstance.GetValue ("UpStage");
			} else {
				textUpdate.text = LocalizationManager.GetInstance.GetValue ("UpLevel");
			}
			// There are two stage lights per character: stage 2 lights the first, stage 3 lights
			// both, and other stages light none.
			switch (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI) {
			case 2:
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2].SetActive (true);
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2 + 1].SetActive (false);
				break;
			case 3:
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2].SetActive (true);
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2 + 1].SetActive (true);
				break;
			default:
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2].SetActive (false);
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2 + 1].SetActive (false);
				break;
			}
			// A locked slot 0 shows both lights no matter its stage.
			if (!DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].isHave) {
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2].SetActive (true);
				gObjWepLvLight [DataManager.Instance.curPlayerI * 2 + 1].SetActive (true);
			}
			// Stages 1 to 3 map to grade sprites 0 to 2; slot 1 always uses sprite 2 and slot 2
			// uses sprite 3.
			imgSabc.sprite = spSabc [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI - 1];
			imgWeaponSabc.sprite = spSabcSmall [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].weaponStageI-1];
			break;
		case 1:
				textUpdate.text = LocalizationManager.GetInstance.GetValue ("UpLevel");
				imgSabc.sprite = spSabc [2];
			break;
		case 2:
		case 3:
		case 4:
				textUpdate.text = LocalizationManager.GetInstance.GetValue ("UpLevel");
				imgSabc.sprite = spSabc [3];
			break;

		}

		textDescript.text = scribe [DataManager.Instance.curPlayerI * 3 + curWeapon];
		// Viewing an owned weapon equips it and saves at once.
		if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [curWeapon].isHave) {
			DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI = curWeapon;
			DataManager.Instance.SetSaveData ();
		}

		// The tick marks only the equipped slot, and only if that slot is owned.
		for (int i = 0; i < 3; i++) {
			if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [i].isHave && i == DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI) {
				gObjTick [i].SetActive (true);
			} else {
				gObjTick [i].SetActive (false);
			}
		}


		// Slot 0 has no unlock price, so the price widgets keep their last state when slot 0 is
		// shown.
		if (curWeapon > 0) {
			CostItemNum cost = weaponCost [DataManager.Instance.curPlayerI * 2 + curWeapon - 1];
			if (cost.itemType == ItemIdEnum.JinBi) {
				gObjBuyDiamond.SetActive (false);
				gObJBuyGold.SetActive (true);
				textBuyGold.text = string.Format ("{0}", cost.num);
			} else {
				gObjBuyDiamond.SetActive (true);
				gObJBuyGold.SetActive (false);
				textBuyDiamond.text = string.Format ("{0}", cost.num);
			}

		}
		textUpdateGold.text = string.Format ("{0}",currentWeapon.costCoin);

	}
}
