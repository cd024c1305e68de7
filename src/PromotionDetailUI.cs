/*
 * Holds the promotion detail picture behind a static handle set in Awake. OpenUI stores the
 * position and entry, and the open action passes the stored game data to PromotionManager.OpenUrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromotionDetailUI : MonoBehaviour {

	public RawImage img;
	PromotionManager mgr;
	static PromotionDetailUI instance;
	PromotionPos pos;
	PromotionDataVO data;

	void Awake()
	{
		instance = this;
		mgr = PromotionManager.instance;
	}

	void SetData( PromotionPos pos, PromotionDataVO data )
	{
		this.pos = pos;
		this.data = data;
		img.texture = data.imgTexture;
	}

	public void OnClickClose()
	{
		Close ();
	}
	
	public void OnClickOpen()
	{
		mgr.OpenUrl( this.pos, this.data.gameData );
		Close ();
	}

	void Close()
	{
	}

	public static void OpenUI ( PromotionPos pos, PromotionDataVO data )
	{
		// Needs an instance that has already run Awake, since the static field is null before
		// that.
		instance.SetData ( pos, data );
	}
}
