/*
 * A ranged enemy that can join a formation run by a shared RemoteEnemyManager, and can take
 * command of a nearby DefenseEnemy. SubUpdate polls every frame. It searches for a free defense
 * enemy every few seconds, shows a delayed spawn once its timer passes, and retries manager
 * registration until the manager accepts it. While isFormation is set, the slot index decides
 * which attack and skill are used, whether the enemy can be grabbed, provoked or adsorbed, and how
 * damage is applied. Running out of HP in formation either ends the formation through the manager
 * or returns that member to the pool.
 */
using UnityEngine;

public class RemoteEnemy : Enemy {
	/// <summary>
	/// Seconds between searches for a defense enemy to command. SetOverCommond also restarts the
	/// wait with this value.
	/// </summary>
	const float checkDefenseCD = 5;
	const float registerCD = 1f;
	/// <summary>
	/// 身边有阿拉多斯
	/// </summary>
	bool isHaveDefenseEnemy = false;
	/// <summary>
	/// Counts down only while no defense enemy is held. InitData does not reset it, so a fresh
	/// instance starts at zero and searches on its first frame.
	/// </summary>
	float curCheckDefenseCD;
	DefenseEnemy defenseEnemy;
	/// <summary>
	/// 阵型状态
	/// </summary>
	[System.NonSerialized]
	public bool isFormation = false;
	public GameObject remoteParent;
	public RemoteData remoteData;
	[System.NonSerialized]
	public bool isReachTarget;
	bool isStartTeam;
	/// <summary>
	/// 是地面状态
	/// </summary>
	[System.NonSerialized]
	public bool isIdleBottom;
	public float[] formationYs;
	[System.NonSerialized]
	public bool isClimbing;
	public NormalSkill bottomHurtSkill;
	/// <summary>
	/// 进行过注册操作
	/// </summary>
	bool isRegisterSelf = false;
	/// <summary>
	/// True once the manager's Register accepted this enemy. It stops the SubUpdate retries and
	/// turns RegisterToMgr into a no-op.
	/// </summary>
	bool isRegisterResult = false;
	/// <summary>
	/// 下次注册时间
	/// </summary>
	float nextRegisterTm;
	/// <summary>
	/// 位置
	/// </summary>
	[System.NonSerialized]
	public int index;
	/// <summary>
	/// Both arrays are indexed by the slot passed to SetBorn, so they need an entry for every slot
	/// used.
	/// </summary>
	public float[] spawnPosY;
	public float[] spawnTm;
	/// <summary>
	/// 是否等待显示
	/// </summary>
	bool isCanShow;
	float showTm;
	/// <summary>
	/// 目标
	/// </summary>
	[System.NonSerialized]
	public RemoteEnemy formationTarget;

	/// <summary>
	/// Clears formation, display and registration flags and hides the body. isStartTeam, index and
	/// the search timer keep their old values.
	/// </summary>
	protected override void InitData() {
		isHaveDefenseEnemy = false;
		defenseEnemy = null;
		isFormation = false;
		isCanShow = false;
		isReachTarget = false;
		isIdleBottom = false;
		isClimbing = false;
		isRegisterResult = false;
		isRegisterSelf = false;
		SetBody(false);
	}

	protected override void SubUpdate() {
		if(!isHaveDefenseEnemy) {//检查防御怪
			curCheckDefenseCD -= Time.deltaTime;
			if(curCheckDefenseCD < 0) {
				curCheckDefenseCD = checkDefenseCD;
				// A candidate that is already commanded, defending or being adsorbed is dropped,
				// and the next try waits a full cooldown.
				defenseEnemy = LevelManger.Instance.FindEnemyWithType(EnemyType.AlaDuoSi) as DefenseEnemy;
				if(defenseEnemy) {
					if(defenseEnemy.isBeCommand || defenseEnemy.isDefenseState || defenseEnemy.curStateType == StateType.Adsorption) {
						defenseEnemy = null;
					}
				}
				if(defenseEnemy != null) {
					isHaveDefenseEnemy = true;
					// The pairing holds until SetOverCommond clears it; no new search runs while
					// it is held.
					defenseEnemy.SetBeCommand(this);
				}
			}
		}
		if(isCanShow) {//等待显示出来
			if(Time.time > showTm) {
				isCanShow = false;
				ShowDown();
			}
		}
		if(isRegisterSelf) {//注册
			if(!isRegisterResult) {
				// nextRegisterTm is set by a refused RegisterToMgr, so retries happen at most once
				// per registerCD.
				if(Time.time >= nextRegisterTm) {
					RegisterToMgr();
				}
			}
		}
	}

	protected override void SetComeAnimation() {
		if(!isStartTeam) {
			base.SetComeAnimation();
		}
	}

	/// <summary>
	/// 生成初始化
	/// </summary>
	public override void SpawnInit(EnemyClass enemyClass) {
		isStartTeam = enemyClass.isStartTeam;
		// remoteData goes to the manager's SetInit on each registration attempt, so it carries
		// this flag along.
		remoteData.isStartTeam = isStartTeam;
		base.SpawnInit(enemyClass);
		if(!isStartTeam) {
			SetBody(true);
		}
		else {
			// Start-team members keep the hidden body left by InitData and register immediately.
			RegisterToMgr();
		}
	}

	/// <summary>
	/// 注册
	/// </summary>
	public void RegisterToMgr() {
		if(isRegisterResult) {
			return;
		}
		isRegisterSelf = true;
		// SetInit is called right after this, so the new component must set mInstance by the time
		// AddComponent returns.
		if(!RemoteEnemyManager.mInstance) {
			GameObject mgr = new GameObject("RemoteEnemyManager");
			mgr.AddComponent<RemoteEnemyManager>();
		}
		RemoteEnemyManager.mInstance.SetInit(remoteData);
		isRegisterResult = RemoteEnemyManager.mInstance.Register(this);
		if(!isRegisterResult) {
			nextRegisterTm = Time.time + registerCD;
		}
	}

	/// <summary>
	/// 设置操作结束
	/// </summary>
	public void SetOverCommond() {
		isHaveDefenseEnemy = false;
		defenseEnemy = null;
		curCheckDefenseCD = checkDefenseCD;
	}

	/// <summary>
	/// 选择下一个攻击形式
	/// </summary>
	public override void ChoseNextAttack() {
		// Slot 0 in a formation uses attack 1 when remoteParent has one child and attack 2 when it
		// has two, so attacks needs at least three entries. With any other child count, CurAttack
		// keeps its last value. Example: a leader with two stacked members uses attacks[2].
		if(attacks.Length > 0) {
			if(isFormation && index == 0) {
				if(remoteParent.transform.childCount == 1) {
					CurAttack = 1;
				}
				else if(remoteParent.transform.childCount == 2) {
					CurAttack = 2;
				}
			}
			else {
				CurAttack = 0;
			}
			curAttackCD = attackCD;
			attackRadius = attacks[CurAttack].skillRadius;
		}
		else {
			// With no attacks, a huge cooldown keeps attacking switched off.
			curAttackCD = 100000f;
		}
	}

	public override bool SetAttack() {
		// The target must be within attackRadius, the cooldown must be ready, and the target must
		// lie within 90 degrees of the facing direction.
		if(Mathf.Abs(DistanceToPlayer) < attackRadius && AttackCDjudge()
			&& Vector3.Angle(target.curTransform.position - curTransform.position, curTransform.forward) < 90) {
			// Outside a formation, an enemy under gravity attacks only from the target's board.
			if(!isFormation && isGravity && !IsOnSameBoard(target.curGroundBoard)) {
				return false;
			}
			ChangeState(StateType.Attack);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same slot rule as ChoseNextAttack, but cooldown and radius come from the chosen
	/// skill's MidSkill.
	/// </summary>
	public override void ChoseNextSkill() {
		if(skills.Length > 0) {
			if(isFormation && index == 0) {
				if(remoteParent.transform.childCount == 1) {
					CurSkill = 1;
				}
				else if(remoteParent.transform.childCount == 2) {
					CurSkill = 2;
				}
			}
			else {
				CurSkill = 0;
			}
			curSkillCD = skills[CurSkill].MidSkill.skillCd;
			skillRadius = skills[CurSkill].MidSkill.skillRadius;
		}
		else {
			curSkillCD = 100000f;
		}
	}

	public override bool SetSkill() {
		if(Mathf.Abs(DistanceToPlayer) < skillRadius && SkillCDjudge()
			&& Vector3.Angle(target.curTransform.position - curTransform.position, curTransform.forward) < 90) {
			// isIgnoreCd blocks the skill even when all range and facing tests pass.
			if(isIgnoreCd) {
				return false;
			}
			if(!isFormation && isGravity && !IsOnSameBoard(target.curGroundBoard)) {
				return false;
			}
			ChangeState(StateType.Skill);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 生成时候的刷怪位置设置
	/// </summary>
	public void SetBorn(Vector3 targetPos, int index) {
		this.index = index;
		curTransform.position = targetPos + Vector3.up * spawnPosY[this.index];
		LookTarget();
		if(this.index == 0) {
			ShowDown();
		}
		else {
			isCanShow = true;
			isGravity = false;
			showTm = Time.time + spawnTm[this.index];
		}
	}

	/// <summary>
	/// 准备到阵型
	/// </summary>
	public void FormationPre(RemoteEnemy target, int index) {
		this.index = index;
		formationTarget = target;
		isReachTarget = false;
		ChangeStateOut(StateType.ToFormation);
	}

	/// <summary>
	/// 显示出来
	/// </summary>
	void ShowDown() {
		isGravity = true;
		SetBody(true);
		ChangeStateOut(StateType.Down);
	}

	/// <summary>
	/// 成为其他父对象子对象
	/// </summary>
	public void SetRemoteParent() {
		SetCharacterController(false);
		// The controller is turned off before reparenting, and the world position is kept, so the
		// enemy then moves with the manager's remoteParent.
		curTransform.SetParent(RemoteEnemyManager.mInstance.remoteParent.transform, true);
	}

	/// <summary>
	/// 是否可以进入阵型
	/// </summary>
	public bool IsCanFormation() {
		// Requires a born, living enemy with HP that is not controlled, adsorbed, hurt or guided,
		// has no ice or dizziness debuff, and is not in come idle.
		return curStateType != StateType.Controlled && curStateType != StateType.Dead
			&& isBorned && curStateType != StateType.Adsorption && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)
			&& !curEnemyDeBuff.ContainsKey(AttackBuff.Dizziness) && !isComeIdle && !isNoHp && curStateType != StateType.Hurt
			&& curStateType != StateType.Guide;
	}

	/// <summary>
	/// An enemy still parented away from parentTF, such as under the formation parent, is destroyed
	/// instead of kept.
	/// </summary>
	protected override void SubOnDisable() {
		if(RemoteEnemyManager.mInstance) {
			RemoteEnemyManager.mInstance.UnRegister(this);
		}
		if(curTransform.parent != parentTF) {
			Destroy(gameObject);
		}
	}

	public override bool GetIsCanBeGrab() {
		// Upper formation slots, climbing members and the idle bottom member cannot be grabbed.
		if((isFormation && index > 0) || isClimbing || isIdleBottom) {
			return false;
		}
		return base.GetIsCanBeGrab();
	}

	public override bool GetIsCanBeAdsorption() {
		if(isFormation || isClimbing) {
			return false;
		}
		// When commanding a defense enemy, adsorption is refused from behind that enemy's facing.
		// Example: if it looks right at z 5, this enemy at z 3 returns false.
		if(defenseEnemy != null) {
			if(defenseEnemy.IsLookRight && curTransform.position.z < defenseEnemy.curTransform.position.z
				|| (!defenseEnemy.IsLookRight && curTransform.position.z > defenseEnemy.curTransform.position.z)) {
				return false;
			}
			return base.GetIsCanBeAdsorption();
		}
		else {
			return base.GetIsCanBeAdsorption();
		}
	}

	/// <summary>
	/// Restores parent, gravity and controller and clears the formation flags. Attack and skill are
	/// then reselected with isFormation false, which picks index 0. The member whose index equals
	/// exceptI keeps its current state; the others enter Spread.
	/// </summary>
	public void ReturnPool(int exceptI) {
		curTransform.SetParent(parentTF, true);
		isGravity = true;
		SetCharacterController(true);
		isFormation = false;
		isIdleBottom = false;
		isClimbing = false;
		ChoseNextAttack();
		ChoseNextSkill();
		if(exceptI == index) {
			return;
		}
		ChangeStateOut(StateType.Spread);
	}

	public void OverToFormation() {
		// With no children left under remoteParent, the formation is over and the enemy walks
		// normally; otherwise it moves along the bottom.
		if(remoteParent.transform.childCount == 0) {
			isFormation = false;
		}
		if(remoteParent.transform.childCount == 0) {
			ChangeStateOut(StateType.Move);
		}
		else {
			ChangeStateOut(StateType.MoveBottom);
		}
	}

	protected override bool GetIsCanReceive(AttackParam attackParam) {
		// Climbing and bottom-idle members ignore hits, and so do upper idle members while the
		// manager's bottom member is idle.
		if(isClimbing || isIdleBottom || (curStateType == StateType.IdleAbove && RemoteEnemyManager.mInstance.bottom.isIdleBottom)) {
			return false;
		}
		return base.GetIsCanReceive(attackParam);
	}

	protected override void GetDefense(AttackParam attackParam) {
		// Formation members never block.
		if(isFormation) {
			isDefense = false;
		}
		else {
			base.GetDefense(attackParam);
		}
	}

	protected override void SetRealHurt(AttackParam attackParam) {
		if(isFormation) {
			if(attackParam.isPercentDamage) {
				// In formation, percent damage becomes a flat 30% of HP, for example 60 for HP
				// 200. The value is then truncated to int.
				attackParam.damage = HP * 0.3f;
			}
			hurtNum = (int)attackParam.damage;
			curHp -= hurtNum;
			if(curHp <= 0) {
				// The isNoHp guard makes the death timer and combo count run only once.
				if(!isNoHp) {
					//死亡演出判断
					deadTm = Time.time + deadStayTm;
					LevelManger.Instance.SetEnemyComboNum(enemyType);
				}
				isNoHp = true;
			}
		}
		else {
			base.SetRealHurt(attackParam);
		}
		if(isNoHp && isFormation) {
			// When slot 0 or 1 dies, the manager ends the whole formation. A higher slot leaves
			// alone, and passing its own index skips its Spread.
			if(index < 2) {
				RemoteEnemyManager.mInstance.OverFormation(index);
			}
			else {
				ReturnPool(index);
			}
		}
	}

	protected override void setDebuff(AttackParam attackParam) {
		if(isFormation) {
			return;
		}
		base.setDebuff(attackParam);
	}

	protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam) {
		// In formation, only slot 0 reacts: it is pushed along z unless idling at the bottom, then
		// enters HurtBottom. Returning false skips the base hurt animation for every slot.
		if(isFormation) {
			if(index == 0) {
				if(!isIdleBottom) {
					AddForce(new Vector3(0, 0, attackParam.force.z));//action_put
				}
				ChangeStateOut(StateType.HurtBottom);
			}
			return false;
		}
		return base.GetIsCanSetHurtAnimation(attackParam);
	}

	protected override void SetHurtAnimation(AttackParam attackParam) {
		// Gravity comes back on because SetBorn can leave it off.
		isGravity = true;
		if(!isIdleBottom) {
			AddForce(attackParam.force);//action_put
		}
		ChangeStateOut(StateType.Hurt);
	}

	public override void SetBack() {
		if(isFormation) {
			if(isIdleBottom) {
				ChangeStateOut(StateType.IdleBottom);
			}
			else {
				ChangeStateOut(StateType.BackBottom);
			}
		}
		else {
			base.SetBack();
		}
	}

	public override void SetEnemyFear() {
		if(isFormation || isClimbing || isIdleBottom) {
			return;
		}
		base.SetEnemyFear();
	}

	public override void SetEnemyProvocative() {
		if(isFormation || isClimbing || isIdleBottom) {
			return;
		}
		base.SetEnemyProvocative();
	}

	public override void SetProvokeWhenDead(bool isDead) {
		// Upper slots ignore this entirely. Climbing and bottom-idle members update the flag and
		// move mode but never switch to Provoke.
		if(isFormation && index > 0) {
			return;
		}
		isPlayerDead = isDead;
		if(!isPlayerDead) {
			moveMode = IsLookRight ? MoveMode.Right : MoveMode.Left;
			animator.SetFloat("Forward", 1);
		}
		if(isClimbing || isIdleBottom) {
			return;
		}
		if(isPlayerDead && curStateType != StateType.Provoke
			&& enemyType != EnemyType.SmallSpider && isBorned && !isComeIdle && !isNoHp) {
			ChangeStateOut(StateType.Provoke);
		}
	}

	public override void SetAwayWhenBite(bool isBite) {
		// Uses the same slot and climbing rules as SetProvokeWhenDead before deferring to the
		// base.
		if(isFormation && index > 0) {
			return;
		}
		isPlayerBite = isBite;
		if(!isPlayerBite) {
			moveMode = IsLookRight ? MoveMode.Right : MoveMode.Left;
			animator.SetFloat("Forward", 1);
		}
		if(isClimbing || isIdleBottom) {
			return;
		}
		base.SetAwayWhenBite(isBite);
	}
}
