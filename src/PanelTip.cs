/*
 * Shows a tutorial overlay with an optional highlight and tip text, and forwards clicks on the
 * overlay to the control beneath it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelTip : MonoBehaviour,IPointerClickHandler
{
	public GameObject bg;
	public Transform tipTF;
	public Text tipText;
	public Transform lightTf;
	[System.NonSerialized]
	public bool isAutoHide;

	public void Init(bool isShowLight,Transform lightPos,bool isShowTip,string tip,Vector3 tipPos,bool isHideAuto,float hideTime)
	{
		// The light takes lightPos's world position but keeps its own z, so it stays at the
		// overlay's depth.
		if (isShowLight) 
		{
			Vector3 newPos = Vector3.zero;
			newPos = lightPos.position;
			newPos.z = lightTf.position.z;
			lightTf.position = newPos;
			lightTf.gameObject.SetActive (true);
		}
		if (isShowTip) 
		{
			tipText.text = tip;
			tipTF.localPosition = tipPos;
			tipTF.gameObject.SetActive (true);
		}
		isAutoHide = isHideAuto;
		// Auto-hide mode hides the background and stops click forwarding.
		if (isAutoHide) 
		{
			bg.SetActive (false);
		}
	}

	public void SetBGAlpha(bool isTransparent)
	{
		// Either fully transparent or 70% opaque black.
		bg.GetComponent<Image> ().color = isTransparent?new Color (0, 0, 0, 0):new Color (0, 0, 0, 0.7f);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (isAutoHide) 
		{
			return;
		}
		PassEvent<IPointerClickHandler> (eventData, ExecuteEvents.pointerClickHandler);
	}

	public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
	{
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(data, results);
		GameObject current = data.pointerCurrentRaycast.gameObject;

		// The click goes to the first hit other than the top one that has an EventTriggerListener,
		// and to that one only.
		for (int i = 0; i < results.Count; i++) 
		{
			if (current != results [i].gameObject) 
			{
				if(results [i].gameObject.GetComponent<EventTriggerListener> () != null)
				{
					ExecuteEvents.Execute(results[i].gameObject, data, function);
					break;
				}
			}
		}
	}
}
