/*
 * Runs the chapter sweep panel. A single or ten-times sweep spends energy, rolls rewards from the
 * current chapter's produce config, credits them to the player and lists them row by row. Start
 * reads the config into produce, and button clicks go through OnButtonClick to OnClickSweep, which
 * checks energy; GetItem then fills and grants the reward cells, and OrderRhythm reveals the rows.
 * In ten mode OrderRhythm only arms isMove, and Update then steps the list upward over ten ticks.
 * isTen and sweepTime persist between clicks, so Again repeats the last mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class PanelSweep : MonoBehaviour
{
	public Button btnSweep;
	public Button btnSweepTen;
	public Button btnBack;
	public Button btnAgain;
	public Button btnGiveUp;
	public Text textCurrentEnergy;
	public Text firstGetText;
	public Transform sweep;
	public Transform sweepSuccess;
	public RectTransform things;
	public GameObject[] goReward;
	public GameObject[] goItems;
	/// <summary>
	/// Five reward columns, one per produce entry, each indexed by sweep row; ClearItem touches
	/// indexes 0 to 9, so each array needs at least ten entries.
	/// </summary>
	public Item[] item1,item2,item3,item4,item5;
	public float rhtthmTime;
	int sweepEnergy;
	int sweepTime;

	bool isTen = false;
	string[] produce;
	bool isMove;
	float interValTm;
	int moveCnt;

	void Start ()
	{
		// Without an open chapter goal panel, no handlers are registered and produce stays unset.
		if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelChapterGoal)==null)
			return;

		EventTriggerListener.Get(btnSweep.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnSweepTen.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnAgain.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnGiveUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		
		sweepEnergy = 1;
		sweepTime = 0;
		isTen = false;
		// A negative selected chapter falls back to index 0.
		int chapterIndex = DataManager.Instance.selectChapterI>0?DataManager.Instance.selectChapterI:0;
		StageProduce_Data stageProduce = ConfigData.Instance().levelProduceConfigData[chapterIndex][DataManager.Instance.curChapterDiff];
		// Entries are separated by ';', and GetItem splits each one further on ','.
		produce = stageProduce.produces2.Split(';');
		ClearItem();
	}

	void ClearItem()
	{
		for (int i = 0; i < 10; i++) 
		{
			item1[i].gameObject.SetActive(false);
			item2[i].gameObject.SetActive(false);
			item3[i].gameObject.SetActive(false);
			item4[i].gameObject.SetActive(false);
			item5[i].gameObject.SetActive(false);
		}
	}

	void Update()
	{
		textCurrentEnergy.text = string.Format("{0}",EnargyManager.self.CurEnargy);
		if(isMove)
		{
			if(interValTm <= 0)
			{
				moveCnt++;
				// The offset grows with each step: at moveCnt 10 it is (63+9)*9 = 648.
				Tool.SetLocalPositionY (things,(63+(moveCnt-1))*(moveCnt-1));
				interValTm = 10f;//逐帧提高y坐标高度
				if(moveCnt >= 10)
				{
					isMove = false;
					interValTm = 0;
				}
			}
			else
			{
				interValTm -= Time.unscaledTime;
			}

		}
	}

	void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		if (go == btnSweep.gameObject)
		{
			isTen = false;
			sweepTime = 1;
			OnClickSweep ();
		}
		else if(go == btnSweepTen.gameObject)
		{
			isTen = true;
			sweepTime = 10;
			OnClickSweep ();
		}
		else if(go == btnAgain.gameObject)
		{
			// In ten mode sweepTime still holds 10 from the earlier click, so Again sweeps ten
			// times again.
			if(!isTen)
				sweepTime = 1;
			OnClickSweep ();
		}
		else if(go == btnGiveUp.gameObject)
		{
			OnClickGiveUp ();
		}
	}

	public void OnClickSweep()
	{
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		StopAllCoroutines ();
		if (!isTen) {
			// A single sweep costs sweepEnergy (1); without enough energy, the popup opens on page
			// 3 and nothing is spent.
			if (EnargyManager.self.CurEnargy < sweepEnergy) {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ().Init (3, PanelType.PanelChapterGoal);
				return;
			} 
			EnargyManager.self.CurEnargy -= sweepEnergy;
			ClearItem ();
			GetItem(sweepTime - 1,1);
			OrderRhythm (sweepTime - 1,sweepTime);
		}
		else
		{
			// Ten sweeps cost 1 × 10 = 10 energy, checked and taken as one amount.
			if (EnargyManager.self.CurEnargy < sweepEnergy*sweepTime) {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ().Init (3, PanelType.PanelChapterGoal);
				return;
			}
			EnargyManager.self.CurEnargy -= sweepEnergy*sweepTime;
			ClearItem ();
			GetItem(0,10);
			OrderRhythm (0,10);

		}

		sweep.gameObject.SetActive (false);
		sweepSuccess.gameObject.SetActive (true);
	}

	void OrderRhythm(int start, int end)
	{
		for (int i = start; i < end; i++) {
			goReward[i].SetActive(false);
			goItems[i].SetActive(false);
		}

		// The list is sized to end rows of 136.6 units each, e.g. 1366 for ten rows.
		things.sizeDelta = new Vector2(524,136.6f*end);
		if(isTen)
		{
			isMove = true;
			moveCnt = 0;
			interValTm = 0;
			firstGetText.text = "第一次奖励";
		}
		else
		{
			// With end 1 this places the list at (63+0)*0 = 0.
			Tool.SetLocalPositionY (things,(63+(end-1))*(end-1));
			firstGetText.text = "本次奖励";
		}

		for (int i = start; i < end; i++) {
			goReward[i].SetActive(true);
			goItems[i].SetActive(true);
			SoundManager.self.SetEffectAC(SoundManager.self.recieve);
		}
	}

	public void OnClickGiveUp()
	{
		SoundManager.self.SetEffectAC (SoundManager.self.exit);
		StopAllCoroutines ();
		sweep.gameObject.SetActive (false);
		sweepSuccess.gameObject.SetActive (false);
		Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(1,PanelType.PanelChapterGoal);
	}

	void GetItem(int index, int times)
	{
		// index starts at the given row and advances over times rows; it is also the row used in
		// each column.
		for (int j = index+times; index < j; index++) 
		{
			// Only the first five produce entries are read, and entry i fills column item(i+1).
			for (int i = 0; i < Mathf.Min(produce.Length,5); i++) 
			{
				string[] items = produce [i].Split (',');
				// Entry fields are [0] item id, [2] minimum, [3] maximum and [4] chance; field [1]
				// is not read, and entries without exactly five fields are skipped.
				if (items.Length != 5)
					continue;
				ItemIdEnum produceType = (ItemIdEnum)int.Parse (items [0]);
				int numMin = int.Parse (items [2]);
				int numMax = int.Parse (items [3]);
				float produceChance = float.Parse (items [4], CultureInfo.InvariantCulture);//奖励的几率
				float randFloat = UnityEngine.Random.Range (0.0f, 1.0f);//玩家获得奖励的几率
				// An entry with chance 0.3 is granted when the roll is at or below 0.3, about
				// three times in ten.
				if (randFloat > produceChance)
					continue;
				// Unity's integer Range excludes the maximum, so min 1 and max 3 yields 1 or 2.
				int num = UnityEngine.Random.Range (numMin, numMax);
				if (i == 0) {
					item1 [index].gameObject.SetActive (true);
					item1 [index].SetInit (produceType, num);
				} else if (i == 1) {
					item2 [index].gameObject.SetActive (true);
					item2 [index].SetInit (produceType, num);
				} else if (i == 2) {
					item3 [index].gameObject.SetActive (true);
					item3 [index].SetInit (produceType, num);
				} else if (i == 3) {
					item4 [index].gameObject.SetActive (true);
					item4 [index].SetInit (produceType, num);
				} else if (i == 4) {
					item5 [index].gameObject.SetActive (true);
					item5 [index].SetInit (produceType, num);
				}
				// Each granted entry is credited and saved at once, before the next roll.
				Payment.Instance.AddItem (produceType, num);
				DataManager.Instance.SetSaveData();
			}
		}
	}
}
