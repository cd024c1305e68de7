/*
 * Forwards game-start, game-over and page logs to the GMGSDK, filling the game-over log with the
 * revive count and play time read from DataManager.
 */
using UnityEngine;

public class Logment {
	private static Logment mInstance;
	public Logment(){}
	
	public static Logment Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = new Logment();
			}
			return mInstance;
		}
	}
	/// <summary>
	/// 游戏开始日志
	/// </summary>
	public void SetGameStartLog()
	{
		GMGSDK.GMGSDK.SendStartGameLog();
	}
	/// <summary>
	/// 游戏结束日志
	/// </summary>
	public void SetDeathLog(bool beWin,int getCoins)
	{

		// Without a distance, the game-over log is sent with 0.
		SetDeathLog(beWin,getCoins, 0f);
	}
	public void SetDeathLog(bool beWin,int getCoins, float distance)
	{
		// Play time is truncated to whole units by the int cast.
		GMGSDK.GMGSDK.SendGameOverLog(beWin,DataManager.Instance.curReviveNum,distance,0,(int)DataManager.Instance.passGameUseTime,getCoins);
	}
	/// <summary>
	/// 页面日志
	/// </summary>
	public void SetPageLog(bool isPage, string oriPage, string goalPage, string  beforePanel)
	{
		GMGSDK.GMGSDK.SendPageLog(isPage, oriPage, goalPage,  beforePanel);
	}
}
