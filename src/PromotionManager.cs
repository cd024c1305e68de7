/*
 * Loads cross-promotion entries once, from the inspector test list in the editor or from the
 * GMGSDK elsewhere, and trims them to at most two. A coroutine then downloads each entry's icon,
 * banner and detail images. GetPromontion picks at random among finished entries that have the
 * textures a button needs, and OpenUrl passes a click to the entry's own handler along with the
 * position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs one promotion entry with its downloaded textures. A texture stays null when all of its
/// attempts failed.
/// </summary>
public class PromotionDataVO{
	public GameShowData gameData;
	public Texture2D iconTexture;
	public Texture2D imgTexture;
	public Texture2D bannerTexture;
	public bool isDone;

	public PromotionDataVO()
	{
		this.isDone = false;
	}

	public override string ToString ()
	{
		return "link:" + gameData.downloadUrl + " id:" + gameData.id;
	}
}

public class PromotionManager : MonoBehaviour {

	/// <summary>
	/// Number of download attempts for each image.
	/// </summary>
	const int ERROR_COUNT = 3;
	public static PromotionManager instance;
	PromotionDataVO[] data;
	bool isLoadData;

	void Awake () {
		instance = this;
		LoadData ();
	}

	public List<GameShowData> testData = new List<GameShowData>();
	public void LoadData () 
	{
		// Loads at most once, since Awake and outside callers can both call this.
		if(isLoadData)return;
		isLoadData = true;

		
		if(Application.isEditor)
		{
			LoadDataCallback ( testData );
		}else{
			GMGSDK.GMGSDK.GetGamePromotionData ( false, 0, LoadDataCallback );
		}
		
	}

	void LoadDataCallback (List<GameShowData> dataList)
	{
		if(dataList == null || dataList.Count == 0)
		{
			Debug.Log("内推游戏为空");
			return;
		}

		//数量大于2个时，随机删除数据直到为2个
		while(dataList.Count > 2)
		{
			// The list passed in is changed in place; with 5 entries, three random removals leave
			// 2.
			dataList.RemoveAt( Random.Range ( 0, dataList.Count ) );
		}
		this.data = new PromotionDataVO[dataList.Count];
		for(int i = 0; i < dataList.Count; i++)
		{
			PromotionDataVO vo = new PromotionDataVO();
			vo.gameData = dataList[i];
			this.data[i] = vo;
		}
		print(this.data.Length);
		// Downloads start only after data is built, because DownImg indexes it.
		StartCoroutine ( DownImg() );
	}

	public void OpenUrl( PromotionPos pos, GameShowData vo )
	{
		if(vo == null)return;
		vo.clickEvt ( (int)pos );
	}

	IEnumerator DownImg()
	{
		for(int i = 0; i < data.Length; i++)
		{
			PromotionDataVO vo = data[i];

			int count = ERROR_COUNT;
			//下载 icon 图，如果出错重新下载
			while(count-- > 0)
			{
				WWW iconWWW = new WWW ( vo.gameData.icon );
				yield return iconWWW;
				// A download is accepted only with no error, a texture, and a width over 32
				// pixels; anything else is disposed and retried.
				if( string.IsNullOrEmpty (iconWWW.error) && iconWWW.texture != null && iconWWW.texture.width > 32 )
				{
					vo.iconTexture = iconWWW.texture;
					break;
				}else{
					iconWWW.Dispose();
					iconWWW = null;
				}
			}

			count = ERROR_COUNT;
			//下载 banner 图，如果出错重新下载
			while(count-- > 0)
			{
				WWW bannerWWW = new WWW ( vo.gameData.banner );
				yield return bannerWWW;
				if( string.IsNullOrEmpty (bannerWWW.error) && bannerWWW.texture != null && bannerWWW.texture.width > 32 )
				{
					vo.bannerTexture = bannerWWW.texture;
					break;
				}else{
					bannerWWW.Dispose();
					bannerWWW = null;
				}
			}

			count = ERROR_COUNT;
			//下载 详情图，如果出错重新下载
			while(count-- > 0)
			{
				WWW imgWWW = new WWW ( vo.gameData.img );
				yield return imgWWW;
				if( string.IsNullOrEmpty (imgWWW.error) && imgWWW.texture != null && imgWWW.texture.width > 32 )
				{
					vo.imgTexture = imgWWW.texture;
					break;
				}else{
					imgWWW.Dispose();
					imgWWW = null;
				}
			}

			// Set even when images failed, so readers must still check each texture.
			vo.isDone = true;

			Debug.Log("内推加载完成:" + vo.gameData.downloadUrl + " icon:" + vo.iconTexture + " banner:" + vo.bannerTexture + " img:" + vo.imgTexture);
		}
	}

	public PromotionDataVO GetPromontion(PromotionType type, bool hasDetail)
	{
		if(data == null || data.Length == 0)return null;
		
		// randomList is a field shared by every call, so it is cleared first.
		randomList.Clear();
		for(int i = 0; i < data.Length; i++)
		{
			PromotionDataVO vo = data[i];
			if(!vo.isDone)continue;
			
			bool pass = false;
			// Only the Icon type can pass. For any other type, pass stays false and the method
			// returns null.
			if(type == PromotionType.Icon)
			{
				pass = vo.iconTexture != null;
			}
			
			// With hasDetail, the detail image is also needed, so an entry with only an icon is
			// skipped.
			if(pass && hasDetail)pass = vo.imgTexture != null;
			
			if(pass)
			{
				randomList.Add( i );
			}
		}

		if(randomList.Count > 0)
		{
			int id = 0;
			if(randomList.Count == 1)
			{
				id = randomList[0];
			}else{
				id = randomList[ Random.Range ( 0, randomList.Count ) ];
			}

			return data[id];
		}

		return null;
	}
	List<int> randomList = new List<int>();

	/// <summary>
	/// Editor context-menu action that logs each entry's textures beside their source addresses.
	/// </summary>
	[ContextMenu("输出Data")]
	public void LogTestData()
	{
		if(this.data == null || this.data.Length == 0)
		{
			Debug.Log("数据为空");
			return;
		}
		for(int i = 0; i < data.Length; i++)
		{
			PromotionDataVO vo = data[i];
			Debug.Log( i + " Icon：[" + vo.iconTexture + "] -- [" + vo.gameData.icon + "]");
			Debug.Log( i + " Banner：[" + vo.bannerTexture + "] -- [" + vo.gameData.banner + "]");
			Debug.Log( i + " Img：[" + vo.imgTexture + "] -- [" + vo.gameData.img + "]");
		}
	}
}
