/*
 * Runs guided tutorial steps. For a given step it finds the matching configured stage, lifts the
 * step's target transform onto this panel above the dimmed background, points the hand at it,
 * shows the explanation and can pause the game. SetEndTeach reverses this by restoring the
 * target's parent, sorting order, scale and sibling position, then closes the panel. The two calls
 * must be paired, because curTeachStage carries the step between them and SetHideTeach reads the
 * original parent and order stored on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTutorial : MonoBehaviour
{
	public RectTransform bgRTF;
	public RectTransform handParentRTF;//手的父对象，用于设置手的位置
	public DoScale handDoScale;//控制手的对象DoScale
	public DoMoveRect handDoMoveRectUp;//DoMoveRect对象
	public DoMoveRect handDoMoveRectDown;//DoMoveRect对象
	public Text explainText;//讲解文字
	public Transform explainTF;//讲解父对象
	public GameObject birdObj;//大黄鸟对象

	private Transform thisTF;
	public Transform upfinger;
	public Transform downfinger;
	[System.NonSerialized]
	public bool isTeaching = false;
	/// <summary>
	/// Null when no step is running, in which case SetEndTeach does nothing.
	/// </summary>
	private TeachStage curTeachStage;

	// 手指方向枚举
	public enum HandEnum
	{
		Click,
		Drag,
	}

	// 讲解字的位置枚举
	public enum ExplainEnum
	{
		Top,
		Middle,
		Bottom,
	}
	
	[System.Serializable]
	public class TeachStage
	{
		public TeachEnum teachEnum;
		[System.NonSerialized]
		public TeachStep _teachStep;
		public string explainString;
		public ExplainEnum _explainEnum;
		public bool isPause;
		public bool isHideexplainTF;//是否隐藏说明框
		public bool isNeedSetPos;//是否需要设置指引位置
		[VisibilityWithBool("isNeedSetPos",true)]
		public Vector3 pos;//手指指向位置
		public AudioClip audioClip;
		public bool isBgTransparent;
	}

	public TeachStage[] teachStages;

	int sortingOrder;
	/// <summary>
	/// Indexed by ExplainEnum: Top 0, Middle 1, Bottom 2.
	/// </summary>
	public Vector3[] explainPos = new Vector3[3];

	void Awake()
	{
		thisTF = transform;
		// The panel canvas order; highlighted renderers are set one above it.
		sortingOrder = GetComponent<Canvas> ().sortingOrder;
	}

	void OnEnable()
	{
		handParentRTF.gameObject.SetActive (false);
	}

	//设置开始教学流程
	public void SetStartTeach(TeachStep teachMove)
	{
		curTeachStage = null;
		for (int i = 0; i < teachStages.Length; i++)
		{
			// The first stage with a matching teachEnum wins; with no match the call logs and
			// leaves curTeachStage null and isTeaching unchanged.
			if (teachStages [i].teachEnum == teachMove.teachEnum)
			{
				curTeachStage = teachStages [i];
				break;
			}
		}

		if (curTeachStage == null)
		{
			Debug.Log ("not found teachStage,teachEnum is "+teachMove.teachEnum);
			return;
		}
		isTeaching = true;
		curTeachStage._teachStep = teachMove;
		SetShowCurTeach ();
	}

	/// <summary>
	/// 显示教学提示.
	/// </summary>
	/// <param name="teachMove">Teach move.</param>
	public void ShowTip(TeachStep teachMove)
	{
		birdObj.SetActive (false);
		SetStartTeach (teachMove);
	}

	//教学结束
	public void SetEndTeach()
	{
		if (curTeachStage == null)
		{
			return;
		}
		SetHideTeach ();
		birdObj.SetActive (true);

		isTeaching = false;
		curTeachStage = null;
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelTutorial);
	}

	//隐藏当前引导
	void SetHideTeach()
	{
		curTeachStage._teachStep.TeachTF.SetParent (curTeachStage._teachStep.OriginalParentTF);
		if (curTeachStage._teachStep.setSortingOrder) 
		{
			SetSortingOrder (curTeachStage._teachStep.TeachTF,curTeachStage._teachStep.oriSortingOrder);
		}
		curTeachStage._teachStep.TeachTF.localScale = Vector3.one;

		if (curTeachStage._teachStep.OriginalTopTF == null) 
		{
			// Without a recorded top sibling, the target returns to the first position.
			curTeachStage._teachStep.TeachTF.SetSiblingIndex (0);
		}
		else
		{
			curTeachStage._teachStep.TeachTF.SetSiblingIndex (curTeachStage._teachStep.OriginalTopTF.GetSiblingIndex () + 1);
		}
		if (curTeachStage.isPause) 
		{
			TimeScale.SetPause (false);
		}
	}

	//显示当前引导
	void SetShowCurTeach()
	{
		curTeachStage._teachStep.TeachTF.SetParent (thisTF);
		if (curTeachStage._teachStep.setSortingOrder) 
		{
			// The first renderer's order is saved so SetHideTeach can restore it.
			curTeachStage._teachStep.oriSortingOrder = GetSortingOrder (curTeachStage._teachStep.TeachTF);
			SetSortingOrder (curTeachStage._teachStep.TeachTF,sortingOrder + 1);
		}

		Vector3 pos = Vector3.zero;
		if (curTeachStage.isNeedSetPos) 
		{
			// pos is a local offset on the target, turned into a world point; otherwise the hand
			// points at the target's origin.
			pos = curTeachStage._teachStep.TeachTF.TransformPoint (curTeachStage.pos);
		} 
		else
		{
			pos = curTeachStage._teachStep.TeachTF.position;
		}

		// Keeps the hand at its own depth.
		pos.z = handParentRTF.position.z;

		handParentRTF.position = pos;
		
		handParentRTF.gameObject.SetActive (true);
		
		// Placed right after the background so it draws above the dimming.
		curTeachStage._teachStep.TeachTF.SetSiblingIndex (bgRTF.GetSiblingIndex () + 1);

		//设置文字
		if (!curTeachStage.isHideexplainTF)
		{
			explainTF.gameObject.SetActive (true);
			explainText.text = curTeachStage.explainString;
			explainTF.localPosition = explainPos [(int)curTeachStage._explainEnum];
		}
		else
		{
			explainTF.gameObject.SetActive (false);
		}

		if (curTeachStage.isPause)
		{
			TimeScale.SetPause (true);
		}

		SoundManager.self.SetTeachAudioPlay (curTeachStage.audioClip);

		if (curTeachStage.isBgTransparent) 
		{
			// Only alpha is zeroed; the colour keeps its RGB.
			Color alpha = bgRTF.GetComponent<Image> ().color;
			alpha.a = 0;
			bgRTF.GetComponent<Image> ().color = alpha;
		}
	}

	void SetSortingOrder(Transform targetTF, int sortingOrder)
	{
		Renderer[] renders =  targetTF.GetComponentsInChildren<Renderer> (true);
		for (int i = 0; i < renders.Length; i++) 
		{
			renders [i].sortingOrder = sortingOrder;
		}
	}

	int GetSortingOrder(Transform targetTF)
	{
		Renderer[] renders =  targetTF.GetComponentsInChildren<Renderer> (true);
		// Returns -1 when the target has no renderers; restoring that value later changes nothing,
		// since there are no renderers to set.
		if(renders.Length <= 0){
			Debug.LogError ("引导教程不需要设置sortingorder,你设置了也没用");
			return -1;
		}
		return renders [0].sortingOrder;
	}
	
}
