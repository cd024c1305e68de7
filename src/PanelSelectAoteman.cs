using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelSelectAoteman : MonoBehaviour {
	public GameObject power;
	public SlideEventTrigger slideEventTrigger;
	public Transform upGradeContent;
	public Transform maxContent;
	public Button btnWeapon;
	public Button btnSkill;
	public Button btnStart;
	public Button btnLevelUp2;
	public Button btnIsMax;
	public Image[] imgName;
	public Text[] textLevel;
	public Image[] imgFightNum;
	public Sprite[] spriteNum;
	public Text textTitle;
	public Vector3 Oriv3MoveCamera;
	public Vector3 Goalv3MoveCamera;
	public GameObject self;
	public Transform AnimatorShow;
	public Transform AnimatorHide;
	public PanelAotemanUpdate panelAotemanUpdate;
	private bool isUpdate = false;
	private int powerNum = 0;
	private bool isDisplayGrade = false;
	private int powerNumNow;
	private int powerBefore;
	public GameObject objUpPower;
	public GameObject objDownPower;
	public GameObject objRedPoint;
	private float autoTime = 0;
	public float autoMaxTime;
	public GameObject[] weapon;
	public GameObject[] holy;
	public GameObject objLineWeapon;
	public GameObject objLineHoly;
	public GameObject objEffectWeapon;
	private bool isShowNewWeapon = false;
	private bool isShowNewHoly = false;
	private int newWeaponI= 0;
	private int newHolyI= 0;
	public GameObject gObjCoin;
	public GameObject gObjCrystal;
	public GameObject gObjDiamond;
	public Text textCoin;
	public Text textCryStal;
	public Text textDiamond;
	public Text textLevelUp;
	public TeachStep upgrade1;
	public TipInfo tipInfoStart;
	public TipInfo tipInfoMax;

	void OnEnable(){
		AnimatorHide.gameObject.SetActive (true);
		// Registers a back handler each time the panel is shown; OnDisable removes the last entry,
		// so enable and disable calls must stay paired.
		Singleton<UIManager>.mInstance.PanelAction.Add (() => {
			OnClickBack(); ;
		});
	}

	void OnDisable(){
		if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
			Singleton<UIManager>.mInstance.PanelAction.RemoveAt (Singleton<UIManager>.mInstance.PanelAction.Count - 1);
		}
		// When hidden while in upgrade view, the camera is moved back so the next screen does not
		// open from the zoomed position.
		if (isUpdate) {
			SelectManager.self.UpdateCamera (Oriv3MoveCamera, false);
		}
	}

	// Use this for initialization
	void Start () {
		isUpdate = false;
		DataManager.Instance.GetPower ();
		slideEventTrigger.setMoveAction (OnClickBefore, OnClickNext, OnClickPoint);
		powerNum = 0;
		SelectManager.self.StartAoteman ();
		UpdateDisplay ();
		DataManager.Instance.OpenScreenAdvertisement (3);
	}
	
	// Update is called once per frame
	void Update () {
		if (isDisplayGrade) {
			if (powerNumNow == powerNum) {
				UpdatePower ();
				isDisplayGrade = false;
				objUpPower.SetActive (false);
				objDownPower.SetActive (false);
			} else {
				UpdatePower ();
				// Step per frame is the total change scaled by frame time, so the counter covers
				// the whole difference in about one second whatever the frame rate. Example: a
				// change of 2000 at 0.016 s per frame gives a step of 32, rounded down to 30.
				int v = (int)((powerNum - powerBefore)*Time.deltaTime);
				// Steps larger than 10 in either direction are cut to a multiple of ten, so the
				// lowest digit stays steady while the count rolls.
				if (v*0.1 > 1 || v*0.1 < -1) {
					v = (v / 10) * 10;
				}
				// Small changes or short frames can round the step to zero; forcing plus or minus
				// one keeps the counter moving so the animation always ends.
				if (v == 0) {
					if (powerNum - powerBefore > 0) {
						v = 1;
					} else {
						v = -1;
					}
				}
				// A negative product means this step would jump past the target, so the step is
				// clipped to land on it exactly; the equality check above then ends the animation.
				if ((powerNum - powerNumNow)*(powerNum - (v + powerNumNow)) < 0) {
					v = powerNum - powerNumNow;
				}
				powerNumNow += v;
			}
		}
	}

	public void OnClickPoint(){
		// Tapping the hero plays its transform animation once; taps are ignored in upgrade view
		// and while the transform is already running.
		if (isUpdate || SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].isWolfNow) {
			return;
		}
		SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].isWolfNow = true;
		SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.ChangeWolf);
	}

	public void OnClickBefore(){
	}
	public void OnClickNext(){
	}
	public void OnClickBack(){
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		if (isUpdate) {
			SelectManager.self.UpdateCamera (Oriv3MoveCamera, false);
			isUpdate = false;
			panelAotemanUpdate.gameObject.SetActive (false);
			BackSelfCoutine ();
			textTitle.text = LocalizationManager.GetInstance.GetValue ("SelectAotemanTitle");
			UpdateDisplay ();
		} else {
			Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
			Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelMain);
			SelectManager.self.Close ();
		}
	}
	public void OnClickStart(){
		SoundManager.self.SetEffectAC (SoundManager.self.N_Start);
		if (!DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].isHave) {
			Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelIsBuy);
			PanelIsBuy panelIsBuy = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy> ();
			panelIsBuy.SetBuy (1, DataManager.Instance.curPlayerI, () => {
				UpdateDisplay();
			}, true, PanelType.PanelSelectAoteman);
		} else {
			AllTrue (weapon, false);
			AllTrue (holy, false);
			if (PlayerManager.Instance) {
				OpenChapterPage ();
			} else {
				// Opening the chapter page needs PlayerManager; when it is missing, the "Data"
				// scene is loaded first and the page opens only after that.
				StartCoroutine (LoadData ());
			}

		}
	}
	private IEnumerator LoadData(){
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelLoading);
		System.GC.Collect ();
		Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelLoading).GetComponent<PanelLoading> ().StartLoadScene ("Data"));
		yield return LoadCoroutine;
		OpenChapterPage ();
		if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelLoading)) {
			Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelLoading);
		}
	}

	private void OpenChapterPage(){
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
		// Suggests the chapter after the last one passed, but keeps the last passed chapter when
		// that would go past the final chapter or, off the default difficulty, past progress in
		// the normal difficulty. A negative value means nothing passed yet, so the first chapter
		// is chosen.
		if (DataManager.Instance.savePassChapterI >= 0) {
			DataManager.Instance.selectChapterI = DataManager.Instance.savePassChapterI + 1;
			if (DataManager.Instance.selectChapterI >= DataManager.Instance.ChapterMaxNum || (DataManager.Instance.curChapterDiff != 0 && DataManager.Instance.selectChapterI > DataManager.Instance.normalSavePassChapterI)) {
				DataManager.Instance.selectChapterI = DataManager.Instance.savePassChapterI;
			}
		} else {
			DataManager.Instance.selectChapterI = 0;
		}
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelSelectChapter);
		SelectManager.self.Close ();
	}
	/// <summary>
	/// First click switches to upgrade view and also tries one level-up; later clicks while in that
	/// view only level up.
	/// </summary>
	public void OnClickLevelUp(){
		if (DataManager.Instance.savePassChapterI == 0 && (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level < 3) {
			DataManager.Instance.SetEndTeach ();
		}
		SoundManager.self.SetEffectAC (SoundManager.self.level);
		if (!isUpdate) {
			SelectManager.self.UpdateCamera (Goalv3MoveCamera, true);
			isUpdate = true;
			self.gameObject.SetActive (false);
			AnimatorShow.gameObject.SetActive (false);
			textTitle.text = LocalizationManager.GetInstance.GetValue ("AotemanUpdateTitle");
			StartCoroutine (LevelUpCoutine ());
		}
		RoleLevelUp (1);
		UpdateDisplay ();
		Logment.Instance.SetPageLog (false, "角色界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
	}

	private IEnumerator LevelUpCoutine(){
		btnLevelUp2.gameObject.SetActive (false);
		panelAotemanUpdate.gameObject.SetActive (true);
		// The second level-up button appears only for an owned hero that is still below its level
		// limit; the short waits let the upgrade panel show first.
		if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].isHave && (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level != ConfigData.Instance ().roleConfigData [DataManager.Instance.curPlayerI] [(int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level].levelLimit) {
			yield return new WaitForSeconds (0.1f);
			btnLevelUp2.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			if (DataManager.Instance.savePassChapterI == 0 && (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level < 3 && !DataManager.Instance.isTeachLevelUp) {
				DataManager.Instance.SetStartTeach (upgrade1);
			}
		}
	}
	private void BackSelfCoutine(){
		self.gameObject.SetActive (true);
		AnimatorShow.gameObject.SetActive (true);
		if (DataManager.Instance.savePassChapterI < 0) {
			DataManager.Instance.ShowFinger (tipInfoStart);
		}
	}
	public void OnClickGift(){

	}
	public void OnClickWeapon(){
		Logment.Instance.SetPageLog (false, "角色界面", "武器按钮", Singleton<UIManager>.mInstance.beforePanelName);
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelWeapon);
	}
	public void OnclickHoly(){
		Logment.Instance.SetPageLog (false, "角色界面", "神器按钮", Singleton<UIManager>.mInstance.beforePanelName);
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelHoly);
		SelectManager.self.nowPage = 1;
		SelectManager.self.Close ();
	}
	public void OnclickDraw()
	{
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelDraw);
	}
	public void OnClickAchievement(){
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelAchieve);
	}
	public void OnclickSkill(){
		Logment.Instance.SetPageLog (false, "角色界面", "技能按钮", Singleton<UIManager>.mInstance.beforePanelName);
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelSkill);
		SelectManager.self.nowPage = 1;
		SelectManager.self.Close ();
	}
	public void OnclickBuy(){
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelIsBuy);
		PanelIsBuy panelIsBuy = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy> ();
		panelIsBuy.SetBuy (1, DataManager.Instance.curPlayerI, () => {
			UpdateDisplay();
		}, false, PanelType.PanelSelectAoteman);
		Logment.Instance.SetPageLog (false, "角色界面", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
	}
	public void OnClickWeaponHoly(){
		if (isShowNewWeapon) {
			Logment.Instance.SetPageLog (false, "角色界面", "武器模型", Singleton<UIManager>.mInstance.beforePanelName);
			Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
			Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelWeapon);
			Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelWeapon).GetComponent<PanelWeapon> ().OnClickChangeWeapon (newWeaponI);
		} else {
			Logment.Instance.SetPageLog (false, "角色界面", "武器模型", Singleton<UIManager>.mInstance.beforePanelName);
			Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelSelectAoteman);
			Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelWeapon);
			Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelWeapon).GetComponent<PanelWeapon> ().OnClickChangeWeapon (newWeaponI);
		}
		UpdateDisplay ();
	}

	public void InitWeaponHoly(int kind,int index){
		AllTrue (weapon, false);
		AllTrue (holy, false);
		switch (kind) {
		case 1:
			DisplayWeapon (index);
			break;
		case 2:
			DisplayHoly (index);
			break;
		}
	}
	private void DisplayWeapon(int index){
		weapon [DataManager.Instance.curPlayerI * (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons.Length) + index].SetActive (true);
	}
	private void DisplayHoly(int index){
		holy [index].SetActive (true);
	}
	private void AllTrue(GameObject[] obj,bool isAllTrue){
		for (int i = 0; i < obj.Length; i++) {
			obj [i].SetActive (isAllTrue);
		}
	}
	private void DisplayWeaponHoly(){
		objLineHoly.SetActive (false);
		objLineWeapon.SetActive (false);
		objEffectWeapon.SetActive (false);
		isShowNewWeapon = false;
		isShowNewHoly = false;
		newWeaponI = (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].weaponI;
		// If the last weapon in the list is not owned yet, that weapon is shown so the player sees
		// what there is still to get; otherwise the equipped weapon is shown.
		if (!(bool)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons [DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons.Length - 1].isHave) {
			objLineWeapon.SetActive (true);
			objEffectWeapon.SetActive (true);
			InitWeaponHoly (1, DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons.Length - 1);
			isShowNewWeapon = true;
			newWeaponI = DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].saveWeapons.Length - 1;
		}
		if (!isShowNewWeapon) {
			objLineWeapon.SetActive (true);
			objEffectWeapon.SetActive (true);
			InitWeaponHoly (1, newWeaponI);
		}
	}
	public void UpdateDisplay(){
		Hero_Data hero_Data = ConfigData.Instance ().roleConfigData [DataManager.Instance.curPlayerI] [(int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level];
		if (DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].isHave) {
			// Config rows are looked up by current level, so the level must stay a valid row index
			// for this hero.
			if ((int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level >= ConfigData.Instance ().roleConfigData [DataManager.Instance.curPlayerI] [(int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level].levelLimit) {
				upGradeContent.gameObject.SetActive (false);
				maxContent.gameObject.SetActive (true);
			} else {
				upGradeContent.gameObject.SetActive (true);
				maxContent.gameObject.SetActive (false);
				// The currency panel is chosen in order crystal, then diamond, then coin; a row
				// with crystal cost shows "UpStage", the others "UpLevel".
				if (hero_Data.costCrystal > 0) {
					gObjCoin.SetActive (false);
					gObjCrystal.SetActive (true);
					gObjDiamond.SetActive (false);
					textLevelUp.text = LocalizationManager.GetInstance.GetValue ("UpStage");
				} else  if (hero_Data.costDaimond > 0){
					gObjCoin.SetActive (false);
					gObjCrystal.SetActive (false);
					gObjDiamond.SetActive (true);
					textLevelUp.text = LocalizationManager.GetInstance.GetValue ("UpLevel");
				} else {
					gObjCoin.SetActive (true);
					gObjCrystal.SetActive (false);
					gObjDiamond.SetActive (false);
					textLevelUp.text = LocalizationManager.GetInstance.GetValue ("UpLevel");
				}
			}
		}
		// The red dot shows only when the player can pay all three costs at the current level.
		objRedPoint.SetActive (Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing) >= hero_Data.costCrystal && Payment.Instance.GetItem (ItemIdEnum.ZuanShi) >= hero_Data.costDaimond && !(Payment.Instance.GetItem (ItemIdEnum.JinBi) < hero_Data.costCoin));
		textCryStal.text = hero_Data.costCrystal.ToString ();
		if (hero_Data.costCoin <= 0) {
			textCoin.text = LocalizationManager.GetInstance.GetValue ("UpFree");
		} else {
			textCoin.text = hero_Data.costCoin.ToString ();
		}
		textDiamond.text = hero_Data.costDaimond.ToString ();
		DataManager.Instance.GetPower ();
		// The old power becomes the start of the count and the new power the target; Update then
		// animates from one to the other.
		powerNumNow = powerNum;
		powerBefore = powerNum;
		powerNum = DataManager.fighterPower [DataManager.Instance.curPlayerI];
		if (powerNum > powerNumNow) {
			objUpPower.SetActive (true);
			objDownPower.SetActive (false);
		} else {
			objUpPower.SetActive (false);
			objDownPower.SetActive (true);
		}
		UpdatePower ();
		isDisplayGrade = true;
		for (int i = 0; i < imgName.Length; i++) {
			imgName [i].gameObject.SetActive (DataManager.Instance.curPlayerI == i);
		}
		for (int i = 0; i < textLevel.Length; i++) {
			if (DataManager.Instance.curPlayerI == i) {
				textLevel [i].text = string.Format ("{0}:{1}", LocalizationManager.GetInstance.GetValue ("Level"), DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level);
			}
		}
		SelectManager.self.UpdateWeapon ();
		if (panelAotemanUpdate.gameObject.activeInHierarchy) {
			panelAotemanUpdate.UpdateDisplay ();
		}
		DisplayWeaponHoly ();
	}
	private void UpdatePower(){
		// The display has six digit images, so power is held between 0 and 999999.
		if (powerNumNow > 999999) {
			powerNumNow = 999999;
		} else if (powerNumNow < 0) {
			powerNumNow = 0;
		}
		for (int i = 0; i < 6; i++) {
			imgFightNum [i].gameObject.SetActive (false);
		}
		// Digit count is floor(log10)+1, drawn from the lowest digit up. For 0, Log10 gives
		// negative infinity, so the cast result decides how many digits are drawn.
		for (int i = 0; i < (int)Mathf.Log10 (powerNumNow) + 1; i++) {
			imgFightNum [i].gameObject.SetActive (true);
			imgFightNum [i].overrideSprite = spriteNum [(powerNumNow / ((int)Mathf.Pow (10, i))) % 10];
		}
	}
	/// <summary>
	/// i is how many more purchase prompts may be shown; with i at 0 a shortage does nothing. Coin
	/// and diamond top-ups call back with i lowered by one, so a level-up retried after a purchase
	/// cannot prompt again.
	/// </summary>
	public void RoleLevelUp(int i){
		ItemIdEnum itemIdEnum = DataManager.Instance.GetPlayerItemId (DataManager.Instance.curPlayerI);
		Hero_Data hero_Data = ConfigData.Instance ().roleConfigData [DataManager.Instance.curPlayerI] [(int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level];
		System.Action actionComplete = () => {
			i--;
			RoleLevelUp(i);
		};
		if ((int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level < hero_Data.levelLimit) {
			// Levels with a crystal cost are stage ups and go through LevelUp0; other levels raise
			// only the level.
			if (hero_Data.costCrystal > 0) {
				if (Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing) < hero_Data.costCrystal) {
					if (i != 0) {
						Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
						PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
						System.Action action2 = () => {
							// Missing crystals can be bought with diamonds at 50 each. Example:
							// cost 10, owned 4, needs 300 diamonds. If diamonds fall short, a
							// diamond top-up is offered first and the check runs again after it.
							if (Payment.Instance.GetItem (ItemIdEnum.ZuanShi) >= (hero_Data.costCrystal - Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing)) * 50) {
								Payment.Instance.UseItem (ItemIdEnum.ZuanShi, (hero_Data.costCrystal - Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing)) * 50, itemIdEnum, PanelType.PanelSelectAoteman);
								Payment.Instance.UseItem (ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing), itemIdEnum, PanelType.PanelSelectAoteman);
								LevelUp0 (hero_Data, itemIdEnum);
							} else {
								System.Action action3 = () => {
									if ((hero_Data.costCrystal - Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing)) * 50 <= Payment.Instance.GetItem (ItemIdEnum.ZuanShi)) {
										Payment.Instance.UseItem (ItemIdEnum.ZuanShi, (hero_Data.costCrystal - Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing)) * 50, itemIdEnum, PanelType.PanelSelectAoteman);
										Payment.Instance.UseItem (ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing), itemIdEnum, PanelType.PanelSelectAoteman);
										LevelUp0 (hero_Data, itemIdEnum);
									}
								};
								Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
								PanelTanChu panelTanChu2 = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
								panelTanChu2.InitBuy (3, (hero_Data.costCrystal - Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing)) * 50 - Payment.Instance.GetItem (ItemIdEnum.ZuanShi), action3, PanelType.PanelSelectAoteman);
							}
						};
						panelTanChu.InitBuy (4, hero_Data.costCrystal - Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing), action2, PanelType.PanelSelectAoteman);
					}
				} else if (Payment.Instance.GetItem (ItemIdEnum.JinBi) < hero_Data.costCoin) {
					if (i != 0) {
						System.Action action2 = () => {
							Payment.Instance.UseItem (ItemIdEnum.JinBi, hero_Data.costCoin, itemIdEnum, PanelType.PanelSelectAoteman);
							Payment.Instance.UseItem (ItemIdEnum.AoTeShuiJing, hero_Data.costCrystal, itemIdEnum, PanelType.PanelSelectAoteman);
							LevelUp0 (hero_Data, itemIdEnum);
						};
						Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
						PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
						panelTanChu.InitBuy (2, hero_Data.costCoin - Payment.Instance.GetItem (ItemIdEnum.JinBi), action2, PanelType.PanelSelectAoteman);
					}
				} else {
					Payment.Instance.UseItem (ItemIdEnum.JinBi, hero_Data.costCoin, itemIdEnum, PanelType.PanelSelectAoteman);
					Payment.Instance.UseItem (ItemIdEnum.AoTeShuiJing, hero_Data.costCrystal, itemIdEnum, PanelType.PanelSelectAoteman);
					LevelUp0 (hero_Data, itemIdEnum);
				}
			} else if (Payment.Instance.GetItem (ItemIdEnum.JinBi) < hero_Data.costCoin) {
				if (i != 0) {
					Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
					PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
					panelTanChu.InitBuy (2, hero_Data.costCoin - Payment.Instance.GetItem (ItemIdEnum.JinBi), actionComplete, PanelType.PanelSelectAoteman);
				}
			} else if (Payment.Instance.GetItem (ItemIdEnum.ZuanShi) < hero_Data.costDaimond) {
				if (i != 0) {
					Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
					PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ();
					panelTanChu.InitBuy (3, hero_Data.costDaimond - Payment.Instance.GetItem (ItemIdEnum.ZuanShi), actionComplete, PanelType.PanelSelectAoteman);
				}
			} else {
				// Plain level-up: the level is raised first, then coin, diamond and crystal costs
				// are taken from the row for the old level, which was read above.
				DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level++;
				Payment.Instance.UseItem (ItemIdEnum.JinBi, hero_Data.costCoin, itemIdEnum, PanelType.PanelSelectAoteman);
				Payment.Instance.UseItem (ItemIdEnum.ZuanShi, hero_Data.costDaimond, itemIdEnum, PanelType.PanelSelectAoteman);
				Payment.Instance.UseItem (ItemIdEnum.AoTeShuiJing, hero_Data.costCrystal, itemIdEnum, PanelType.PanelSelectAoteman);
				UIStart.instance.WaitTips (transform, 0);
				UpdateDisplay ();
				if (isUpdate) {
					panelAotemanUpdate.UpdateDisplay ();
					Tool.SetCoroutine (this, () => {
						if (isUpdate) {
							panelAotemanUpdate.SwitchPower ();
						}
					}, 1.5f);
				}
				// The level-up tutorial ends once the hero reaches level 3 while the first chapter
				// is the last passed.
				if (DataManager.Instance.savePassChapterI == 0 && (int)DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level >= 3 && !DataManager.Instance.isTeachLevelUp) {
					DataManager.Instance.isTeachLevelUp = true;
					DataManager.Instance.SetEndTeach ();
				}
			}
			// Saves after every attempt inside the level limit, including ones that only opened a
			// purchase prompt.
			DataManager.Instance.SetSaveData ();
			DataManager.Instance.GetPower ();
		} 
	}
	private void LevelUp0(Hero_Data hero_Data, ItemIdEnum forItemID){
		// A stage up raises both the stage and the level, and is saved before the reward panel
		// opens so progress is kept even if that panel is closed early.
		DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].stageI++;
		DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level++;

		//新升阶界面
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelGetNew);
		DataManager.Instance.SetSaveData();
		Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init (1, () => {
			UpdateDisplay();
			if (isUpdate) {
				panelAotemanUpdate.UpdateDisplay ();
				// The power switch is delayed 1.5 s and skipped if the player has left upgrade
				// view by then.
				Tool.SetCoroutine (this, () => {
					if (isUpdate) {
						panelAotemanUpdate.SwitchPower ();
					}
				}, 1.5f);
			}
		});
	}
	public void onClickAppoint(){
		// Rewarded video for this offer is limited by a daily count; once it is reached, a notice
		// is shown instead.
		if (DataManager.Instance.curAppointPanelShowCnt >= DataManager.Instance.appointVideoCntConfig) {
			DataManager.Instance.ShowVideoTip (LocalizationManager.GetInstance.GetValue ("DayCntNotEnough"), transform);
		} else {
			DataManager.Instance.OnVideoGiftPackgeClick (-2, transform, DataManager.Instance.AppointVideoGetAward, null);
		}
	}

}
