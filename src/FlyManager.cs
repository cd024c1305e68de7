/*
 * Synchronises a wave of FlyShootEnemy units: once as many have registered as SetInit announced,
 * it polls every 0.5 s until all reach their targets, then calls SetMove(true) on every unit at
 * alternating intervals. The manager destroys itself when the last unit unregisters.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyManager : MonoBehaviour {

	public static FlyManager mInstance;

	//储存当前关卡所有的FlyShootEnemy游戏对象
	private List<FlyShootEnemy> flyShootEnemies;
	private float stayTargetTime = 3f;
	private float curStayTargetTime;
	//当前这一波有的FlyShootEnemy数量
	private int enemyCount;
	//是否初始化过
	private bool isSet;

	//FlyShootEnemy移动到预设点位后判断等待时间
	private bool isCanThink;
	private bool isAllReachTarget;
	private float thinkCD;

	private bool isCurUp;

	//差数
	private float liftTime;

	// Use this for initialization
	void Awake () {

		mInstance = this;

		flyShootEnemies = new List<FlyShootEnemy>();
		isCanThink = false;
		isAllReachTarget = false;
		// The first reach check runs 0.1 s after activation and later ones every 0.5 s.
		thinkCD = 0.1f;
		isCurUp = false;

		stayTargetTime = 0;
		curStayTargetTime = 0;

		liftTime = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if(!isCanThink || flyShootEnemies.Count <= 0)
			return;

		if(!isAllReachTarget)
		{
			thinkCD -= Time.deltaTime;
			if(thinkCD <= 0)
			{
				thinkCD = 0.5f;
				isAllReachTarget = CheckReachTarget();
				if(isAllReachTarget)
				{
					NoticeAll();
					// Intervals alternate: first 3 + liftTime, then stayTargetTime + liftTime;
					// with stay 5 and lift 1 that gives 4 s, 6 s, 4 s, 6 s.
					curStayTargetTime = 3 + liftTime;
					isCurUp = true;
				}
			}
		}
		else
		{
			curStayTargetTime -= Time.deltaTime;
			if(curStayTargetTime < 0)
			{
				NoticeAll();
				curStayTargetTime = isCurUp ? stayTargetTime + liftTime : 3 + liftTime;
				isCurUp = !isCurUp;
			}
		}
	}

	//设置当前这一波的总数
	public void SetInit(int count,float stayTime,float liftTime)
	{
		// Only the first call sets the count and timings.
		if(isSet)
			return;
		isSet = true;

		enemyCount = count;
		stayTargetTime = stayTime;

		this.liftTime = liftTime;
	}

	/// <summary>
	/// 加入
	/// </summary>
	/// <param name="flyShootEnemy">Fly shoot enemy.</param>
	public void Register(FlyShootEnemy flyShootEnemy)
	{
		if(!flyShootEnemies.Contains(flyShootEnemy))
		{
			flyShootEnemies.Add(flyShootEnemy);

			// Activation needs the exact count, so it depends on SetInit having run first.
			if(!isCanThink && flyShootEnemies.Count == enemyCount)
			{
				isCanThink = true;

			}
		}
	}

	/// <summary>
	/// 销毁之后 退出
	/// </summary>
	/// <param name="flyShootEnemy">Fly shoot enemy.</param>
	public void UnRegister(FlyShootEnemy flyShootEnemy)
	{
		if(flyShootEnemies.Contains(flyShootEnemy))
		{
			flyShootEnemies.Remove(flyShootEnemy);
		}
		if(flyShootEnemies.Count <= 0)
		{
			GameObject.Destroy(gameObject);
		}
	}

	//有一个Fly到达预设点位后,检测所有Fly是否到达,是的话,SetMove
	private bool CheckReachTarget()
	{
		bool isAllReach = true;
		for(int i = 0;i < flyShootEnemies.Count;i++)
		{
			if(!flyShootEnemies[i].isReachTarget)
			{
				isAllReach = false;
				break;
			}
		}
		return isAllReach;
	}

	//发射射线
	private void NoticeAll()
	{
		for(int i = 0;i < flyShootEnemies.Count;i++)
		{
			flyShootEnemies[i].SetMove(true);
		}
	}

	public void Dead()
	{
		// Lowers the expected count that Register compares against.
		enemyCount--;
	}
}
