/*
 * Shows a cross-promotion button. On each enable it asks PromotionManager for a ready entry of its
 * type and hides itself if there is none. Otherwise it sets the icon for icon buttons, wires the
 * click and sends a display log.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(RawImage))]
public class PromotionBtn : MonoBehaviour {
	public PromotionPos pos;
	public PromotionType btnType;
	public bool hasDetail;

	PromotionManager mgr;
	PromotionDataVO data;

	void OnEnable () {
		mgr = PromotionManager.instance;
		data = mgr.GetPromontion(btnType, hasDetail);
		Debug.Log("内推按钮 pos:" + pos + " type:" + btnType + " hasDetail:" + hasDetail + " data:" + data);

		if(data == null)
		{
			gameObject.SetActive ( false );
			return;
		}

		RawImage img = this.GetComponent<RawImage>();
		if(btnType == PromotionType.Icon)
		{
			img.texture = data.iconTexture;
		}

		Button btn = this.GetComponent<Button>();
		// Removing the listener before adding it keeps repeated enables from stacking click
		// handlers.
		btn.onClick.RemoveListener ( OnBtnClick );
		btn.onClick.AddListener ( OnBtnClick );
		
		GMGSDK.GMGSDK.SendGamePromotionLog( (int)pos, data.gameData.id );
	}

	void OnBtnClick()
	{
		// Buttons with a detail view do not open the link on click.
		if(!hasDetail)
		{
			mgr.OpenUrl ( pos, data.gameData );
		}
	}
}
