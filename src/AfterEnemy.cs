/*
 * An Enemy subclass that joins a shared AfterEnemyManager formation when spawned, creating the
 * manager object first if none exists. UnRegister leaves the formation and starts a 10-second
 * cooldown. While the manager's formation is active, SubUpdate counts that cooldown down each
 * frame, then re-registers the enemy and switches it to Down. SetSkillAfterFormation drops
 * formation membership and enters Skill unless the enemy is already in it.
 */
using UnityEngine;

public class AfterEnemy : Enemy {

	public bool isDownState;
	[System.NonSerialized]
	public Vector3 formationTarget;
	public bool isFormation;   // 是否是编队
	[System.NonSerialized]
	public bool isReachTarget; // 是否到达目的地
	[System.NonSerialized]
	public float formationCD; // 编队CD
	public GameObject downWalkEffect;
	protected override  void InitData()
	{
		this.isDownState = false;
		isFormation = false;
		isReachTarget = false;
		// -1 marks the cooldown as idle; SubUpdate only counts down while the value is above zero.
		formationCD = -1;
	}

	protected override void SetComeAnimation ()
	{
		switch (enemyComeAnimation) {
		case EnemyComeAnimation.DefaultIdle:
			this.ChangeStateOut(StateType.ComeIdle);
			break;
		case EnemyComeAnimation.Attack:
			this.ChangeStateOut(StateType.MoveToTrack);
			break;
		case EnemyComeAnimation.ComeAnimation:
			this.ChangeStateOut(StateType.Down);
			break;
		      case EnemyComeAnimation.Provoke:
		        this.isNeedProvoke = true;
		        this.ChangeStateOut(StateType.MoveToTrack);
		        break;
		}
	}

	public override void SpawnInit(EnemyClass enemyClass)
	{
		base.SpawnInit (enemyClass);
		// The manager is created on demand before mInstance is used by the two calls below.
		if(!AfterEnemyManager.mInstance)
		{
			GameObject obj = new GameObject("AfterEnemyManager");
			obj.AddComponent<AfterEnemyManager>();
		}
		isFormation = true;
		AfterEnemyManager.mInstance.SetEnemyCount(111);
		AfterEnemyManager.mInstance.Register(this);
	}

	public void UnRegister()
	{
		isFormation = false;
		AfterEnemyManager.mInstance.UnRegister (this);
		formationCD = 10f;
	}

	public void SetFormationTarget(Vector3 targetPoint)
	{
		this.formationTarget = targetPoint;
		isReachTarget = false;
	}

	public void SetSkillAfterFormation()
	{
		// 不在攻击中
		if (curStateType != Enemy.StateType.Skill) {
			this.isFormation = false;
			this.isReachTarget = false;
			this.formationCD = -1;
			this.ChangeStateOut (Enemy.StateType.Skill);
		}
	}
	protected override void SubUpdate()
	{
		if (AfterEnemyManager.mInstance.isFormation && formationCD > 0) {
			formationCD -= Time.deltaTime;
			// Example: UnRegister sets 10; after ten seconds of frames with the manager in
			// formation, the value reaches 0 or below and the enemy rejoins.
			if (formationCD <= 0) {
				formationCD = -1;
				this.isFormation = true;
				AfterEnemyManager.mInstance.Register (this);
				this.ChangeStateOut (Enemy.StateType.Down);
			}

		}
	}

	public override bool GetIsCanBeAdsorption()
	{
		// An enemy in the down state cannot be adsorbed, whatever the base class allows.
		return !isDownState && base.GetIsCanBeAdsorption ();
	}
	protected override void SubOnDisable()
	{
		if (AfterEnemyManager.mInstance) {
			AfterEnemyManager.mInstance.UnRegister (this);
		}
	}
}
