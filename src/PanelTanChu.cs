/*
 * Shows a modal popup that pauses the game while open and offers to buy energy with diamonds, buy
 * a currency pack, or watch a video for free gold or diamonds. Callers choose a page with Init or
 * a shortage message with InitBuy, which stores the purchase kind, pack id and callbacks in fields
 * that OnClickBuy, CloseBuy and OnClickWatchVideo read later. OnEnable and OnDisable push and pop
 * a back handler on the UI manager's PanelAction list, and the exit paths go through OnClickBack
 * or CloseUI to lift the pause.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelTanChu : MonoBehaviour
{
	public GameObject[] gObjPopUp;
	public Button btnBack;
	public Button btnBuyEnergy;
	public Text textEnergyTime;
	public Text textTitle;
	public Text textContent;
	public Button btnBuyCoin;
	public Text textBtnBuy;
	public GameObject objAdd;
	public Button btnWatchVideo;
	public Transform FreeGold;
	public Transform FreeDiamond;
	/// <summary>
	/// pageKind picks the popup page; buyKind selects the shortage case: 1 star dust, 2 gold, 3
	/// diamonds, 4 crystal.
	/// </summary>
	int pageKind;
	int buyKind;
	ItemIdEnum ItemId;
	/// <summary>
	/// InitBuy sets action for kinds 2 and 3 to grant the pack and then run the caller's callback;
	/// for kinds 1 and 4 the caller's callback goes to endAction.
	/// </summary>
	System.Action action;
	System.Action endAction;//退出后调用
	ItemIdEnum petSuiPian;
	itemGet[] itemGetNews;
	PanelType curPanelType;
	PayConfig curPayConfig;

	void Start ()
	{
		EventTriggerListener.Get (btnBuyEnergy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnBuyCoin.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get (btnWatchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		textEnergyTime.text = EnargyManager.self.getSubTime ();
		TimeScale.SetPause (true);
	}

	void OnEnable()
	{
		print ("Open");
		// The added handler closes this popup; OnDisable removes the last entry, so the list works
		// as a stack only if popups close in the reverse order of opening.
		Singleton<UIManager>.mInstance.PanelAction.Add (() => {
			OnClickBack();
		});
	}

	void OnDisable()
	{
		if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
		{
			Singleton<UIManager>.mInstance.PanelAction.RemoveAt (Singleton<UIManager>.mInstance.PanelAction.Count - 1);
		}
	}

	void Update()
	{
		textEnergyTime.text = EnargyManager.self.getSubTime ();
		// The add marker hides once energy reaches its maximum.
		if (EnargyManager.self.CurEnargy >= EnargyManager.self.MAX_NUM) {
			objAdd.SetActive (false);
		} else {
			objAdd.SetActive (true);
		}
	}

	void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		if (go == btnBuyEnergy.gameObject)
		{
			OnClickBuyEnergy ();
		}
		else if (go == btnBack.gameObject)
		{
			OnClickBack ();
		}
		else if (go == btnBuyCoin.gameObject)
		{
			OnClickBuy ();
		}
		else if (go == btnWatchVideo.gameObject)
		{
			OnClickWatchVideo ();
		}
	}

	public void OnClickBuyEnergy()
	{
		// 100 diamonds buy 20 energy, and closing is handed to Tool.SetCoroutine with a 0.2 delay
		// value.
		if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) >= 100)
		{
			Payment.Instance.UseItem(ItemIdEnum.ZuanShi, 100, ItemIdEnum.TiLi, curPanelType);
			EnargyManager.self.AddEnargy (20);
			DataManager.Instance.SetSaveData();
			Tool.SetCoroutine (this, OnClickBack, 0.2f, true);
		} 
		else 
		{
			// When diamonds run short, the shortfall goes to InitBuy kind 3: with 40 diamonds it
			// is 60, which selects the 165 pack. The callback checks the balance again and
			// completes the energy purchase only if it now suffices.
			InitBuy (3, 100 - Payment.Instance.GetItem (ItemIdEnum.ZuanShi), () => {
				if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) >= 100)
				{
					Payment.Instance.UseItem(ItemIdEnum.ZuanShi, 100, ItemIdEnum.TiLi, curPanelType);
					EnargyManager.self.AddEnargy (20);
					DataManager.Instance.SetSaveData();
					Tool.SetCoroutine (this, OnClickBack, 0.2f, true);
				}
			}, curPanelType);
		}
	}

	public void OnClickBuy()
	{
		if (buyKind == 2 || buyKind == 3)
		{
			// For gold and diamond packs the panel closes once the payment reports back, and the
			// stored action runs only on success.
			Payment.Instance.StartBuyItem(ItemId, ItemIdEnum.ZuanShi, (int)curPanelType, (bool payResult) => {
				DataManager.Instance.isPaying = false;
				OnClickBack();
				if(payResult==true&&action!=null)
					action();
			});
		}
		else
		{
			// For kinds 1 and 4, action runs before closing and endAction after.
			if(action!=null)
				action();
			OnClickBack();
			if(endAction!=null)
				endAction();
		}
	}

	public void OnClickBack ()
	{
		// Lifts the pause set in Start before the panel closes.
		TimeScale.SetPause (false);
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelTanChu);
	}

	void OnClickWatchVideo()
	{
		if (buyKind == 2)//看看视频得金币
		{
			// The daily video allowance is checked first; once the count reaches the configured
			// limit, a localized tip is shown instead of a video.
			if(DataManager.Instance.curJinBiTanChuangVideoShowCnt < DataManager.Instance.JinBiTanChuangVideoShowCntConfig)
				DataManager.Instance.OnVideoGiftPackgeClick (-3, transform, GetVideoAward);
			else
				DataManager.Instance.ShowVideoTip (LocalizationManager.GetInstance.GetValue ("DayCntNotEnough"), transform);
		}
		else if(buyKind == 3)//看看视频得钻石
		{
			if(DataManager.Instance.curZuanShiTanChuangVideoShowCnt < DataManager.Instance.ZuanShiTanChuangVideoShowCntConfig)
				DataManager.Instance.OnVideoGiftPackgeClick (-4, transform, GetVideoAward);
			else
				DataManager.Instance.ShowVideoTip (LocalizationManager.GetInstance.GetValue ("DayCntNotEnough"), transform);
		}
	}

	void GetVideoAward()
	{
		// A one-entry list is built for the reward display shown after closing.
		itemGetNews = new itemGet[1];
		for (int i = 0; i < 1; i++) 
		{
			itemGetNews [i] = new itemGet ();
		}

		if (buyKind == 2)//看看视频得金币
		{
			Payment.Instance.AddItem(ItemIdEnum.JinBi, 2000);
			itemGetNews [0].itemEnum = ItemIdEnum.JinBi;
			itemGetNews [0].cnt = 2000;

			DataManager.Instance.curJinBiTanChuangVideoShowCnt++;
			// The new count is also stored in PlayerPrefs, so the limit holds across restarts.
			PlayerPrefs.SetInt ("curJinBiTanChuangVideoShowCnt",DataManager.Instance.curJinBiTanChuangVideoShowCnt);
		}
		else if(buyKind == 3)//看看视频得钻石
		{
			Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 15);
			itemGetNews [0].itemEnum = ItemIdEnum.ZuanShi;
			itemGetNews [0].cnt = 15;

			DataManager.Instance.curZuanShiTanChuangVideoShowCnt++;
			PlayerPrefs.SetInt ("curZuanShiTanChuangVideoShowCnt",DataManager.Instance.curZuanShiTanChuangVideoShowCnt);
		}

		// The panel is closed directly here rather than through OnClickBack, so no exit sound
		// plays.
		TimeScale.SetPause (false);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelTanChu);
		ShowAwardGet ();
	}

	private void ShowAwardGet()
	{
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
		Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews);
	}
	

	void BtnShow()
	{
		// Only kinds 2 and 3 show the video button, with the gold or diamond badge to match.
		switch (buyKind)
		{
		case 2:
			btnWatchVideo.gameObject.SetActive (true);
			FreeGold.gameObject.SetActive (true);
			FreeDiamond.gameObject.SetActive (false);
			break;
		case 3:
			btnWatchVideo.gameObject.SetActive (true);
			FreeGold.gameObject.SetActive (false);
			FreeDiamond.gameObject.SetActive (true);
			break;
		default:
			btnWatchVideo.gameObject.SetActive (false);
			break;
		}
	}

	public void Init (int pageKind,PanelType panelType)
	{
		this.pageKind = pageKind;
		foreach (GameObject gObj in gObjPopUp)
		{
			gObj.SetActive (false);
		}
		// pageKind is 1-based: page 1 activates gObjPopUp[0], and InitBuy always uses page 4.
		gObjPopUp [pageKind - 1].SetActive (true);
		textBtnBuy.text = LocalizationManager.GetInstance.GetValue ("Buy");
		curPanelType = panelType;
		BtnShow ();
	}

	public void InitBuy(int buyKind, int num, System.Action action, PanelType panelType, params object[] _params)
	{
		this.buyKind = buyKind;
		endAction = null;
		// endAction is cleared first, so a callback from an earlier call cannot run for a kind
		// that does not set it.
		Init (4,panelType);

		switch (buyKind)
		{
		case 1:
			textTitle.text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("NotMuch"), LocalizationManager.GetInstance.GetValue("StarDust"));
			textContent.text = DataManager.Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue ("StarDustNotEnough"),"<color='orange'>"+num+"</color>");
			endAction = action;
			break;
		case 2:
			curPayConfig=Payment.Instance.GetPayConfig(ItemIdEnum.JinBi65000);
			textTitle.text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("NotMuch"), LocalizationManager.GetInstance.GetValue("Gold"));
			textContent.text = DataManager.Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue ("GoldNotEnough"),"<color='orange'>"+curPayConfig.price+"</color>","<color='orange'>"+curPayConfig.numGet+"</color>");
			ItemId=ItemIdEnum.JinBi65000;
			this.action=()=>{
				Payment.Instance.AddItem(ItemIdEnum.JinBi,curPayConfig.numGet);
				DataManager.Instance.SetSaveData();
				if(action!=null)
					action();
			};
			break;
		case 3:
			textTitle.text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("NotMuch"), LocalizationManager.GetInstance.GetValue("Diamond"));
			// Shortfalls up to 165 offer the 165 pack and larger ones the 715 pack, so 166 selects
			// the larger.
			if(num <= 165)
			{
				curPayConfig=Payment.Instance.GetPayConfig(ItemIdEnum.ZuanShi165);
				textContent.text = DataManager.Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue ("DiamondNotEnough"),"<color='orange'>"+curPayConfig.price+"</color>","<color='orange'>"+curPayConfig.numGet+"</color>");
				ItemId=ItemIdEnum.ZuanShi165;
				this.action=()=>{
					Payment.Instance.AddItem(ItemIdEnum.ZuanShi,curPayConfig.numGet);
					DataManager.Instance.SetSaveData();
					if(action!=null)
						action();
				};
			}
			else
			{
				curPayConfig=Payment.Instance.GetPayConfig(ItemIdEnum.ZuanShi715);
				textContent.text = DataManager.Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue ("DiamondNotEnough"),"<color='orange'>"+curPayConfig.price+"</color>","<color='orange'>"+curPayConfig.numGet+"</color>");
				ItemId=ItemIdEnum.ZuanShi715;
				this.action=()=>{
					Payment.Instance.AddItem(ItemIdEnum.ZuanShi,curPayConfig.numGet);
					DataManager.Instance.SetSaveData();
					if(action!=null)
						action();
				};
			}
			break;
		case 4:
			textTitle.text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("NotMuch"), LocalizationManager.GetInstance.GetValue("UpCrystal"));
			// The crystal message shows num*50 beside num, e.g. 150 and 3 for num 3.
			textContent.text = DataManager.Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue ("CrystalNotEnough"),"<color='orange'>"+(num*50)+"</color>","<color='orange'>"+num+"</color>");
			endAction = action;
			break;
		}

		// When the second popup is turned off, the purchase starts at once and the popup closes
		// without waiting for a click.
		if(buyKind == 2||buyKind == 3)//直接调用代替开启gotoPage弹框
		{
			if (!DataManager.Instance.isShowSecondPopup)
				CloseBuy();
		}
	}

	void CloseBuy()
	{
		OnClickBack ();
		// The panel is closed before payment starts, so the callback only clears isPaying and runs
		// the stored action on success.
		Payment.Instance.StartBuyItem(ItemId, ItemIdEnum.ZuanShi, (int)curPanelType, (bool payResult) => {
			DataManager.Instance.isPaying = false;
			if(payResult==true&&action!=null)
				action();
		});
	}
}
