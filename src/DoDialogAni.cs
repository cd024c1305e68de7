/*
 * Shows a string in a UI Text, either all at once or a few characters at a time. Enabling the
 * object clears the text, and the next Update calls ShowDialog once. In word mode, a
 * self-restarting coroutine then reveals dialogIndex more characters after each interval.
 * showDialogAni stays true while a reveal runs, and SetDialogOver clears it to stop the chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DoDialogAni : MonoBehaviour 
{
	public Text dialogTX = null;
	
	[System.NonSerialized]
	//外部控制添加会话
	public bool showDialogAni = false;
	public bool ignoreTime = false;


	//0:整体显示，1:逐字显示
	public enum DialogEnum {Dialog_All,Dialog_Word}
	public DialogEnum dialogEnum = DialogEnum.Dialog_All;
		//逐字显示的时候要用到的变量

	[VisibilityWithEnumAttribute("dialogEnum", true, (int)DialogEnum.Dialog_Word)]
	public float intervalTime;
	[VisibilityWithEnumAttribute("dialogEnum", true, (int)DialogEnum.Dialog_Word)]
	public int dialogIndex;																	//每次事件增加多少个字
	
	private string			dialogStr;
	private bool			dialogani		= false ;
	
	private int				showWordIndex	= 0 ;											//每一次显示字的下标 

	void OnEnable()
	{
		dialogTX.text = string.Empty;
		dialogani = false ;
	}

	void Update()
	{
		if (!dialogani)
		{
			dialogani		=	true ;	
			ShowDialog();
		}
	}
//直接从外面设置对话内容
	public void SetDialogStr(string str)
	{
		// Deactivating and reactivating reruns OnEnable, which clears the text and resets
		// dialogani, so the new string is shown from its start on the next Update.
		gameObject.SetActive(false);
		dialogStr = str;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Jumps straight to the full text; the running word coroutine sees showDialogAni false at its
	/// next step and stops.
	/// </summary>
	public void SetDialogOver()
	{
		dialogTX.text = dialogStr;
		showWordIndex = 0;
		showDialogAni = false;
	}


    void ShowDialog()
    {
		if (dialogEnum == DialogEnum.Dialog_All)												//整体显示
		{
			dialogTX.text = dialogStr;
			showDialogAni = false;
		}
		else																					//逐字显示
		{
			showWordIndex		=	0;														//刚开始的下标为0
			showDialogAni = true;
			StartCoroutine(ShowDialogWord());
		}
	}

	IEnumerator ShowDialogWord()
	{
		//需要可以暂停timesquare，并且这个协程又不被暂停，那么就异步取模拟。
		if(ignoreTime)
		{
			yield return StartCoroutine(GameDelayTime(intervalTime));
		}
		else
		{
			yield return new WaitForSeconds(intervalTime);
		}

		//对话被外面中断了。
		if (!showDialogAni)
		{
			yield return null;	
		}
		else
		{
			// Example: with dialogStr "Hello" and dialogIndex 2, the steps show "He", then "Hell",
			// then 6 >= 5 shows the whole string and ends.
			showWordIndex	+=	dialogIndex;
			if (showWordIndex >= dialogStr.Length)
			{	
				showDialogAni = false;
				dialogTX.text = dialogStr ;
				yield break ;	
			}
				 
			dialogTX.text = dialogStr.Substring(0 , showWordIndex) ;
			StartCoroutine(ShowDialogWord());
		}
	}



	//----------------------
	//	延迟
	//	参数：延迟时间
	//----------------------

	public IEnumerator GameDelayTime(float delaytime)
	{
		// The time scale is read once, at the start. At zero, the wait is measured in real time
		// frame by frame, because WaitForSeconds uses scaled time and would not finish while time
		// is paused.
		if (Time.timeScale == 0)
		{
			float starttime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < starttime + delaytime)
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(delaytime);
		}
	}
}
