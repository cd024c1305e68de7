/*
 * An enemy that alternates between spawning and fighting. The isFindTarget and isSpawn flags, read
 * by the state behaviours, drive FindTarget, a walk to a z near a door, then Spawn, where Calls
 * are limited by isCanCall and callTm. A close hit during Spawn starts a timed attack state. When
 * that state expires, SubUpdate picks a new spawn z and board and resumes FindTarget.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpiderMother : Enemy{
	[System.NonSerialized]
	public List<BlewSpider> blewSpiders;
	[System.NonSerialized]
	public List<GuardsSpider> guardsSpiders;
	[System.NonSerialized]
	public float spawnPosZ;
	[System.NonSerialized]
	public GroundBoard spawnBoard;
	[System.NonSerialized]
	public bool isFindTarget;
	[System.NonSerialized]
	public bool isSpawn;
	[System.NonSerialized]
	public bool isCanCall;
	[System.NonSerialized]
	public float callTm;
	/// <summary>
	/// Seconds before isCanCall is set again after a Call.
	/// </summary>
	public float callCD = 10;
	[System.NonSerialized]
	public int canSpawnNum;
	[System.NonSerialized]
	public bool isAttackState;
	private float attackEndTm;
	/// <summary>
	/// Seconds the attack state lasts after the latest hit.
	/// </summary>
	public float attackStateCD = 10;

	/// <summary>
	/// isCanCall starts true, so the first Call can happen at once; callTm only matters after a
	/// Call clears the flag.
	/// </summary>
	protected override void InitData () { 
		blewSpiders = new List<BlewSpider> ();
		guardsSpiders = new List<GuardsSpider> ();
		spawnPosZ = 0;
		isFindTarget = false;
		isSpawn = false;
		isCanCall = true;
		callTm = Time.time + callCD;
		canSpawnNum = 0;
		isAttackState = false;
		LevelManger.Instance.spiderMother = this;
		spawnBoard = null;
	}

	protected override void SubUpdate () {
		if (!isCanCall && Time.time > callTm) {
			isCanCall = true;
		}
		if (isAttackState && Time.time > attackEndTm) {
			isAttackState = false;
			// spawnPosZ must be set before GetTargetBoard, which casts at that z.
			spawnPosZ = GetSpawnPos ();
			spawnBoard = GetTargetBoard ();
			isFindTarget = true;
			ChangeState (StateType.FindTarget);
		}
		// Whenever the player is within minSearchTargetDistance, guards are told to attack every
		// frame.
		if (Mathf.Abs (DistanceToPlayer) < minSearchTargetDistance) {
			SetIgnoreAttack ();
		}
	}

	protected override bool GetIsCanReceive (AttackParam attackParam)
	{
		if(!isBorned || isDead || curStateType == StateType.Defense || curStateType == StateType.Call || isGuiding
			|| (isNoHp && Time.time >= deadTm)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Any incoming attack makes guards join in via SetIgnoreAttack.
	/// </summary>
	protected override bool AttackToSet (AttackParam attackParam)
	{
		SetIgnoreAttack ();
		return true;
	}

	/// <summary>
	/// Losing all HP ends spawning, so the state behaviours stop routing back to Spawn.
	/// </summary>
	protected override void SetRealHurt (AttackParam attackParam){
		base.SetRealHurt (attackParam);
		if (isNoHp && isSpawn) {
			isSpawn = false;
		}
	}

	/// <summary>
	/// Each hit during the attack state extends it: hits at 20s and 25s with the default of 10 end
	/// it at 35s.
	/// </summary>
	protected override void HpReduceToSet(AttackParam attackParam){
		if (Mathf.Abs (DistanceToPlayer) < minSearchTargetDistance && isSpawn) {
			isSpawn = false;
			isAttackState = true;
		}
		if (isAttackState) {
			attackEndTm = Time.time + attackStateCD;
		}
	}

	/// <summary>
	/// No hurt animation plays while walking to the spawn point or spawning, unless the enemy is
	/// Controlled. Repeat hits on an airborne or flying target become InFlyHurt; any other result
	/// is collapsed to NormalHurt.
	/// </summary>
	protected override void GetHurtAnimation (AttackParam attackParam) {
		CurHurtType = HurtType.None;
		if(attackParam.hurtType == HurtType.None){
			return;
		}
		if(curStateType != StateType.Controlled) {
			if (isFindTarget || isSpawn) {
				return;
			}
		}

		//对于浮空状态的再次增加浮空，彻底改为：浮空一直N连特效
		if(curStateType != StateType.Hurt){
			CurHurtType = attackParam.hurtType;
		}else{
			if(CurHurtType == HurtType.FlyHurt || !isGround){
				if(attackParam.hurtType == HurtType.None || attackParam.hurtType == HurtType.FlyHurt){
						CurHurtType = HurtType.InFlyHurt;
				}else{
					CurHurtType = attackParam.hurtType;
				}
			}else{
				CurHurtType = attackParam.hurtType;
			}
		}

		if(CurHurtType != HurtType.None && CurHurtType != HurtType.InFlyHurt){
			CurHurtType = HurtType.NormalHurt;
		}
	}

	protected override void SetHurtAnimation (AttackParam attackParam) {
		base.SetHurtAnimation (attackParam);
		AddForce (Vector3.zero);
	}

	/// <summary>
	/// With doors at z 0 and 40 and the player at 10, 10 &lt; 30, so the result is 37: 3 units
	/// inside the door the player is farther from.
	/// </summary>
	public float GetSpawnPos() {
		if(Player.Instance.curTransform.position.z - LevelManger.Instance.doorTFs[0].position.z < LevelManger.Instance.doorTFs[1].position.z - Player.Instance.curTransform.position.z) {
			return LevelManger.Instance.doorTFs[1].position.z - 3;
		}
		return LevelManger.Instance.doorTFs[0].position.z + 3;
	}

	public GroundBoard GetTargetBoard() {
		// Casts down 5 units, from one unit above, on the ground layer; returns null on a miss.
		Vector3 rayPos = new Vector3 (curTransform.position.x, curTransform.position.y, spawnPosZ);
		rayPos.y ++;
		RaycastHit hit;
		if(Physics.Raycast(rayPos, Vector3.down, out hit, 5, (int)ConstData.GroundLayerMask)) {
			return hit.collider.GetComponent<GroundBoard>();
		}

		return null;
	}

	/// <summary>
	/// These four helpers skip duplicate adds and absent removes.
	/// </summary>
	public void AddToBlew(BlewSpider blewSpider) {
		if(!blewSpiders.Contains(blewSpider)) {
			blewSpiders.Add(blewSpider);
		}
	}

	public void RemoveFromBlew(BlewSpider blewSpider) {
		if(blewSpiders.Contains(blewSpider)) {
			blewSpiders.Remove(blewSpider);
		}
	}

	public void AddToGuards(GuardsSpider guardsSpider) {
		if (!guardsSpiders.Contains (guardsSpider)) {
			guardsSpiders.Add (guardsSpider);
		}
	}

	public void RemoveFromGuards(GuardsSpider guardsSpider) {
		if (guardsSpiders.Contains (guardsSpider)) {
			guardsSpiders.Remove (guardsSpider);
		}
	}

	/// <summary>
	/// Guards already flagged isIgnoreCd are skipped, so repeated per-frame calls touch only new
	/// ones.
	/// </summary>
	public void SetIgnoreAttack() {
		for(int i = 0;i < guardsSpiders.Count;i ++) {
			if (!guardsSpiders [i].isIgnoreCd) {
				guardsSpiders [i].SetIgnoreAttack ();
			}
		}
	}


	#region 退出时自动进退场管理
	/// <summary>
	/// Exits through Spawn or FindTarget when their flag is set, Spawn first.
	/// </summary>
	public override void SetBack() {
		if (isSpawn) {
			ChangeStateOut (StateType.Spawn);
		} else if(isFindTarget) {
			ChangeStateOut (StateType.FindTarget);
		} else {
			base.SetBack ();
		}
	}
	#endregion

	#region 抓取操作
	public override bool GetIsCanBeGrab() {
		return false;
	}
	#endregion

	#region 恐惧操作
	public override void SetEnemyFear () {
		//不会恐惧
	}
	#endregion

	#region 挑衅操作
	public override void SetEnemyProvocative () {
		if (isFindTarget) {
			return;
		}
		base.SetEnemyProvocative ();
	}
	#endregion

	#region 咬住后操作
	public override void SetAwayWhenBite (bool isBite) {
		if (isFindTarget || curStateType == StateType.Spawn) {
			return;
		}
		base.SetAwayWhenBite (isBite);
	}
	#endregion

	#region 吸取操作
	public override bool GetIsCanBeAdsorption() {
		return !isFindTarget && !isSpawn && base.GetIsCanBeAdsorption ();
	}
	#endregion

	/// <summary>
	/// On disable, every blew spider is sent to Dead and the list is cleared. Guards get a final
	/// SetIgnoreAttack before their list is cleared.
	/// </summary>
	protected override void SubOnDisable () {
		for(int i= 0;i < blewSpiders.Count;i ++) {
			blewSpiders [i].ChangeStateOut (StateType.Dead);
		}
		blewSpiders.Clear ();
		SetIgnoreAttack ();
		guardsSpiders.Clear ();
	}
}
