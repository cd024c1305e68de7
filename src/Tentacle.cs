/*
 * A tentacle enemy with two externally triggered modes. AttackCall sets hideColor and switches to
 * Attack; CatchCall stores a Gijiela, sets normalColor and switches to Catch. While either flag is
 * set it takes no hits, provocation, bite reaction or provoke-on-death. It never takes force,
 * fear, grab, absorption, correction or ignore-cd, and every hurt becomes NormalHurt.
 */
using UnityEngine;

public class Tentacle : Enemy {
	[System.NonSerialized]
	public bool isAttackCall;
	[System.NonSerialized]
	public bool isCatchCall;
	public Color normalColor;
	public Color hideColor;
	[System.NonSerialized]
	public Gijiela gijiela;

	/// <summary>
	/// SpawnInit reads both call flags to decide whether to play the come animation.
	/// </summary>
	protected override void InitData (){
		isAttackCall = false;
		isCatchCall = false;
		gijiela = null;
	}

	public override void AddForce (Vector3 dir){
	}

	public void AttackCall(){
		isAttackCall = true;
		SetColor (hideColor);
		ChoseNextAttack ();
		LookTarget ();
		ChangeState (StateType.Attack);
	}

	public void CatchCall(Gijiela gijiela){
		isCatchCall = true;
		SetColor (normalColor);
		this.gijiela = gijiela;
		// Turns along x only, toward its target.
		Rotate (new Vector3 (target.curTransform.position.x - curTransform.position.x, 0, 0));
		ChangeState (StateType.Catch);
	}

	/// <summary>
	/// 孵化时才赋值的属性
	/// </summary>
	/// <param name="enemyClass">Enemy class.</param>
	public override void SpawnInit(EnemyClass enemyClass) {
		// Level stats are indexed by the current chapter difficulty.
		level = enemyClass.enemyLevel [DataManager.Instance.curChapterDiff];
		buffLevel = enemyClass.enemyBuffLevel [DataManager.Instance.curChapterDiff];
		enemyComeAnimation = enemyClass.enemyCome;
		curIdleType = enemyClass.idleType;
		if(enemyClass.isElite) {
			isSuperElite = true;
		}
		if(enemyClass.isKeyEnemy) {
			LevelManger.Instance.keyEnemy = this;
		}
		targetPos = enemyClass.targetPoint;
		ReadConfigData ();
		// Doubling happens before curHp copies HP, so an elite starts full: 100 becomes 200.
		if (isSuperElite) {
			HP *= 2;
		}

		isReadConfig = true;
		curHp = HP;
		if(LevelManger.Instance.spaceShip != null) {
			spaceShip = LevelManger.Instance.spaceShip;
			SetTarget (spaceShip);
		}
		// The int overload of Random.Range excludes its upper bound, so the index is 0 to 2.
		trackX = LevelManger.Instance.layerXs[Random.Range(0,3)];
		// Called tentacles and FlyShoot ones skip the come animation.
		if(!isAttackCall && !isCatchCall && roleBaseType != RoleBaseType.FlyShoot) {
			SetComeAnimation();
		}
	}

	protected override bool GetIsCanReceive(AttackParam attackParam) {
		if(isAttackCall || isCatchCall) {
			return false;
		}
		return base.GetIsCanReceive (attackParam);
	}

	#region 防御操作
	protected override void GetDefense (AttackParam attackParam) {
		// Clearing the flag means the tentacle never defends.
		isDefense = false;
	}
	#endregion

	#region 受伤操作
	protected override void GetHurtAnimation (AttackParam attackParam) {
		CurHurtType = HurtType.None;
		if(attackParam.hurtType == HurtType.None){
			return;
		}
		CurHurtType = HurtType.NormalHurt;
	}
	#endregion

	#region 抓取操作
	public override bool GetIsCanBeGrab() {
		return false;
	}
	#endregion

	#region 吸取操作
	public override bool GetIsCanBeAdsorption () {
		return false;
	}
	#endregion

	public override void SetIgnoreCd (bool isIgnore) {
		//不会被无视
	}

	public override void SetProvokeWhenDead (bool isDead) {
		if (isAttackCall || isCatchCall) {
			return;
		}
		base.SetProvokeWhenDead (isDead);
	}

	public override void SetAwayWhenBite (bool isBite) {
		if(isAttackCall || isCatchCall) {
			return;
		}
		isPlayerBite = isBite;
		// The tentacle is pushed into Provoke only when it is born, has HP, is not in come idle,
		// is not a small spider, and is not already in Bite or Provoke.
		if(isPlayerBite && curStateType != StateType.Bite && curStateType != StateType.Provoke && enemyType != EnemyType.SmallSpider && isBorned  && !isComeIdle && !isNoHp) {
			ChangeStateOut (StateType.Provoke);
		}
	}

	#region 恐惧操作
	public override void SetEnemyFear () {
		//不会恐惧
	}
	#endregion

	#region 挑衅操作
	public override void SetEnemyProvocative () {
		if (isAttackCall || isCatchCall) {
			return;
		}
		base.SetEnemyProvocative ();
	}
	#endregion

	#region 可修正操作
	public override bool GetIsCanBeCorrect() {
		return false;
	}
	#endregion
}
