/*
 * Drives three or four FlyEnemy drones as one ring that circles the player. Members register into
 * flyEnemys, get slot offsets in localPos and are parented to the child rotateTF, so spinning
 * rotateTF spins the ring while myTF follows the player along z. Update runs CheckStateType each
 * frame, a state machine that circles, dives, warns, attacks, retreats and climbs, plus the
 * regrouping states that rebuild the ring when members die or leave. SetInit must run before the
 * first Update, because every state reads managerData. At two or fewer members the manager
 * releases them and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyEnemyManager : MonoBehaviour {

	[System.NonSerialized]
	public Transform myTF;

	private StateType curStateType = StateType.None;

	public enum StateType
	{
		None,
		AroundRotate,
		MoveToCenter,
		MoveAway,
		MoveDown,
		MoveUp,
		AttackPre,
		Attack,
		Wait,
		CheckInPlace,
		ChangeFormation,
		MoveToFlyEnemy
	}

	//所有飞行敌人
	private List<FlyEnemy> flyEnemys;
	//所有飞行敌人的局部坐标
	private List<Vector3> localPos;

	//管理数据
	private ManagerData managerData;

	/// <summary>
	/// Set in Awake, so the most recently awakened manager overwrites it.
	/// </summary>
	public static FlyEnemyManager mInstance = null;

	//被销毁的下标
	private int deadIndex = -1;
	//当前中点下标
	private int centerIndex = -1;

	void Awake () {
		mInstance = this;

		myTF = transform;
		flyEnemys = new List<FlyEnemy>();
		localPos = new List<Vector3>();
		// Members are reparented under this child, so one Rotate call turns the whole ring;
		// ChangeFormation finds it by the "Rotate" in its name.
		rotateTF = new GameObject("Rotate").transform;
		rotateTF.SetParent(myTF,false);

		// Pushed 100 seconds ahead until entering AroundRotate sets the real attack cooldown.
		attackTm = Time.time + 100;

		isChangeFormation = false;
		isToRotate = false;
		isFirstSet = false;
		isPlayerDead = false;
	}

	//是否已经初始化数据
	private bool isSet;
	//初始化数据
	public void SetInit(ManagerData data)
	{
		// Only the first call takes effect; later data is ignored.
		if(isSet)
		{
			return;
		}
		isSet = true;

		managerData = data;
		curRSpeed = managerData.rSpeedAround;

		myTF.position = GetMyTFPosition();
	}

	void Update () 
	{
		if(isPlayerDead)
		{
			return;
		}
		CheckStateType();

		// The first layout needs at least three members and 0.5 s with no new registration
		// (bornTm), so a fourth drone arriving soon after is still included.
		if(flyEnemys.Count > 2 && !isFirstSet && Time.time > bornTm)
		{
			isFirstSet = true;

			if(managerData.isStartTeam)
			{
				SetBornPos();
			}
			else{
				formationTm = Time.time + 0.1f;
				SetStateType (StateType.Wait);
			}
		}
	}

	/// <summary>
	/// 加入Manager管理
	/// </summary>
	public void Register(FlyEnemy flyEnemy)
	{
		// The ring holds at most four; further drones are ignored, and a duplicate is skipped
		// below.
		if(flyEnemys.Count >= 4)
		{
			return;
		}
        if (!flyEnemys.Contains(flyEnemy))
        {
            // Every new member restarts the 0.5 s settle delay that Update checks.
            bornTm = Time.time + 0.5f;

            flyEnemys.Add(flyEnemy);

            // On the fourth member: a start team is laid out at once; an existing ring only gets
            // flagged, and AroundRotate rebuilds it; otherwise the group waits 0.1 s and then
            // regroups.
            if (flyEnemys.Count == 4)
            {
                if (managerData.isStartTeam)
                {
                    SetBornPos();
                }
                else if (isFirstSet)
                {
                    //重新编队
                    isChangeFormation = true;
                }
                else
                {
                    formationTm = Time.time + 0.1f;
                    SetStateType(StateType.Wait);
                }

                isFirstSet = true;
            }
        }
	}

	/// <summary>
	/// 销毁之后 退出
	/// </summary>
	public void UnRegister(FlyEnemy flyEnemy)
	{
		if(!flyEnemys.Contains(flyEnemy))
		{
			return;
		}

		// deadIndex is taken before removal and only when losing from four, so GetChangeBornPos
		// knows which diamond slot emptied.
		if(flyEnemys.Count == 4)
		{
			deadIndex = flyEnemys.IndexOf (flyEnemy);
			isChangeFormation = true;
		}
		flyEnemys.Remove(flyEnemy);

		// Covers the 3 to 2 drop: survivors get OverFormation and the manager destroys its own
		// GameObject.
		if(flyEnemys.Count <= 2)
		{
			for(int i = 0;i < flyEnemys.Count;i++){
				flyEnemys[i].OverFormation ();
			}
			Destroy(gameObject);
		}
	}

	//设置初始位置,产生位置,并设置状态
	private void SetBornPos()
	{
		GetBornPos(managerData.formationMaxR);

		for(int i = 0;i < flyEnemys.Count;i++){
			// SetParent with worldPositionStays true keeps the world point just assigned, so each
			// member's local position equals its slot.
			flyEnemys[i].SetBorn(rotateTF.TransformPoint(localPos[i]));

			flyEnemys[i].curTransform.SetParent(rotateTF,true);
		}

		SetStateType(StateType.AroundRotate);
	}

	public void ReFormation(FlyEnemy flyEnemy)
	{
		flyEnemy.curTransform.SetParent(rotateTF,true);
		flyEnemy.isWantToJoin = false;
		flyEnemy.isFormation = true;

		// Zeroing local y puts the joining drone in the ring's plane.
		Vector3 tmpPos = flyEnemy.curTransform.localPosition;
		tmpPos.y = 0;
		flyEnemy.curTransform.localPosition = tmpPos;
	}

	//获取出生时各个飞行敌人的局部坐标
	private void GetBornPos(float R)
	{
		// Only three or four members produce slots; other counts leave localPos empty.
		localPos.Clear();

		if(flyEnemys.Count == 3)
		{
			// Triangle on a circle of radius R; with R = 2 the slots are (0,0,2), (-1.732,0,-1)
			// and (1.732,0,-1).
			localPos.Add(new Vector3(0f,0f,R));
			localPos.Add(new Vector3(-R * Mathf.Sin(Mathf.PI / 3),0,-R * Mathf.Cos(Mathf.PI / 3)));
			localPos.Add(new Vector3(R * Mathf.Sin(Mathf.PI / 3),0,-R * Mathf.Cos(Mathf.PI / 3)));
		}
		else if(flyEnemys.Count == 4)
		{
			// Diamond order: +z, -x, -z, +x; GetChangeBornPos relies on this order for deadIndex.
			localPos.Add(new Vector3(0f,0f,R));
			localPos.Add(new Vector3(-R,0f,0f));
			localPos.Add(new Vector3(0f,0f,-R));
			localPos.Add(new Vector3(R,0f,0f));
		}
	}

	//铰接后获取到敌人的局部坐标
	private void GetChangeBornPos()
	{
		// Rebuilds a triangle after one of four died: the survivor opposite the gap (centerIndex)
		// keeps its current local position and the other two are placed around it.
		if(flyEnemys.Count == 3)
		{
			for(int i = 0;i < 3;i++)
			{
				localPos.Add(Vector3.zero);
			}

			// dis = 2R·cos30° = R·√3, the side of a triangle inscribed in radius R; with R = 2,
			// dis ≈ 3.464.
			float dis = managerData.formationMaxR * Mathf.Cos(Mathf.PI / 6) * 2;
			float vx = 0f;
			float vz = 0f;
			switch(deadIndex)
			{
			// Slot +z died; the list is now -x, -z, +x, so the anchor is index 1 at (0,0,-2) for R
			// = 2, and with vx ≈ 1.732, vz = 3 the others land at (±1.732,0,1), the same radius-2
			// triangle.
			case 0:
				{
					centerIndex = 1;
					localPos[centerIndex] = flyEnemys[centerIndex].curTransform.localPosition;

					vx = dis * Mathf.Sin(Mathf.PI / 6);
					vz = dis * Mathf.Cos(Mathf.PI / 6);
					localPos[0] = localPos[centerIndex] + new Vector3(-vx,0f,vz);
					localPos[2] = localPos[centerIndex] + new Vector3(vx,0f,vz);
				}
				break;
			// Slot -x died; the anchor is the old +x member, now index 2, and the other two go
			// toward -x.
			case 1:
				{
					centerIndex = 2;
					localPos[centerIndex] = flyEnemys[centerIndex].curTransform.localPosition;

					vx = dis * Mathf.Cos(Mathf.PI / 6);
					vz = dis * Mathf.Sin(Mathf.PI / 6);
					localPos[0] = localPos[centerIndex] + new Vector3(-vx,0f,vz);
					localPos[1] = localPos[centerIndex] + new Vector3(-vx,0f,-vz);
				}
				break;
			// Slot -z died; the anchor is the +z member at index 0, and the other two go below it.
			case 2:
				{
					centerIndex = 0;
					localPos[centerIndex] = flyEnemys[0].curTransform.localPosition;

					vx = dis * Mathf.Sin(Mathf.PI / 6);
					vz = dis * Mathf.Cos(Mathf.PI / 6);
					localPos[1] = localPos[centerIndex] + new Vector3(-vx,0f,-vz);
					localPos[2] = localPos[centerIndex] + new Vector3(vx,0f,-vz);
				}
				break;
			// Slot +x died; the anchor is the old -x member at index 1, and the other two go
			// toward +x.
			case 3:
				{
					centerIndex = 1;
					localPos[centerIndex] = flyEnemys[centerIndex].curTransform.localPosition;

					vx = dis * Mathf.Cos(Mathf.PI / 6);
					vz = dis * Mathf.Sin(Mathf.PI / 6);

					localPos[0] = localPos[centerIndex] + new Vector3(vx,0f,vz);
					localPos[2] = localPos[centerIndex] + new Vector3(vx,0f,-vz);
				}
				break;
			}
		}
		else
		{
			// Any other count gets a fresh layout from GetBornPos.
			centerIndex = 0;
			GetBornPos(managerData.formationMaxR);
		}
	}

	//设置状态
	public void SetStateType(StateType stateType)
	{
		curStateType = stateType;
		// Side effects on entering a state: AroundRotate arms the attack cooldown, Attack re-arms
		// the one-shot volley, AttackPre turns on every member's warning.
		switch(stateType)
		{
		case StateType.AroundRotate:
			attackTm = Time.time + managerData.attackCD;
			break;
		case StateType.Attack:
			isAttackOnce = false;
			break;
		case StateType.AttackPre:
			SetCheckAttack(true);
			break;
		}
	}

	//变换集群时间
	private float attackTm;
	//速度
	private float curRSpeed;
	/// <summary>
	/// Countdown shared by MoveToCenter and MoveAway for how long members keep moving.
	/// </summary>
	private float moveToAttackTm;
	//集群攻击
	private bool isAttackOnce = false;

	private Transform rotateTF;

	//是否需要重新编队,结束后变换为正常状态
	private bool isChangeFormation = false;

	//是否做过射线射中而被打断编组
	private bool isToRotate;

	//出生时间
	private float bornTm;
	//做过第一次编组
	private bool isFirstSet;
	//玩家死后不再操作
	private bool isPlayerDead;

	private bool isReachTarget;
	private Vector3 curPos;

	/// <summary>
	/// Gives ChangeFormation a one-second grace before checking the result.
	/// </summary>
	private float checkChangeOkTm;

	/// <summary>
	/// Deadline for CheckInPlace; when it passes, the group chases a straggler instead.
	/// </summary>
	private float checkInPlaceTm = 5f;

	/// <summary>
	/// 核心触发，根据状态发射射线，进行运动
	/// </summary>
	private void CheckStateType()
	{
		switch(curStateType)
		{
		case StateType.AroundRotate:
			{
				// A pending regroup starts only when the anchor's z equals the player's exactly,
				// which holds whenever GetMyTFPosition did not clamp it near a door.
				if(isChangeFormation)
				{
					if(GetMyTFPosition().z == Player.Instance.curTransform.position.z)
					{
						ChangeFormation();
						checkChangeOkTm = Time.time + 1f;
						SetStateType(StateType.ChangeFormation);
						return;
					}
				}

				// Transform.Rotate takes degrees, so curRSpeed is degrees per second.
				rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);

				float moveZ = Player.Instance.curTransform.position.z - myTF.position.z;
				
				// A 0.3 dead zone stops the ring jittering around the player's z.
				if(Mathf.Abs(moveZ) >= 0.3f)
				{
					Vector3 dir = moveZ > 0 ? Vector3.forward : Vector3.back;
					myTF.Translate (dir * managerData.moveSpeed * Time.deltaTime);

					isReachTarget = false;
				}
				else{
					isReachTarget = true;
				}

				// Once centred and off cooldown: spin at rSpeedMax and pull members inward for
				// formationMoveTm seconds.
				if(isReachTarget && Time.time > attackTm)
				{
					curRSpeed = managerData.rSpeedMax;

					moveToAttackTm = managerData.formationMoveTm;
					SetEnemyMove (true,managerData.formationMoveSpeed);

					SetStateType(StateType.MoveToCenter);
				}

			}
			break;
		case StateType.MoveToCenter:
			{
				rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);

				// The countdown may drop just below zero; the next check then ends the inward
				// move.
				if(moveToAttackTm >= 0)
				{
					moveToAttackTm -= Time.deltaTime;
				}
				if(moveToAttackTm < 0)
				{
					SetEnemyMove (false,managerData.formationMoveSpeed);

					SetStateType(StateType.MoveDown);
				}
			}
			break;
		case StateType.MoveDown:
			{
				rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);

				float tmpH = Player.Instance.curTransform.position.y + managerData.formationMinH;
				curPos = myTF.position;
				// Lerp with factor moveSpeed·dt closes a fixed share of the gap each frame, so the
				// 0.02 snap below is needed to finish.
				curPos.y = Mathf.Lerp(curPos.y,tmpH,managerData.moveSpeed * Time.deltaTime);

				myTF.position = curPos;

				if(Mathf.Abs(myTF.position.y - tmpH) <= 0.02f)
				{
					curPos.y = tmpH;
					myTF.position = curPos;

					SetStateType(StateType.AttackPre);
				}
			}
			break;
		case StateType.AttackPre:
			{
				// Eases toward rSpeedMin and snaps once within 2 deg/s; CheckStateType never
				// leaves AttackPre itself.
				if(Mathf.Abs(curRSpeed - managerData.rSpeedMin) >= 2)
				{
					curRSpeed = Mathf.Lerp(curRSpeed,managerData.rSpeedMin,Time.deltaTime * managerData.speedReduce);
					rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
				}
				else{
					curRSpeed = managerData.rSpeedMin;
					rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);
				}
			}
			break;
		case StateType.Attack:
			{
				// Attack fires once per entry; SetStateType(Attack) resets the flag.
				if(isAttackOnce)
					return;

				isAttackOnce = true;

				for (int i = 0; i < flyEnemys.Count; i++)
				{
					if(flyEnemys[i].IsCanAttack)
						flyEnemys[i].FormationAttack();
				}
			}
			break;
		case StateType.MoveAway:
			{
				if(moveToAttackTm >= 0)
				{
					moveToAttackTm -= Time.deltaTime;
				}
				if(moveToAttackTm < 0)
				{
					// After a retreat, normal spin is restored; isToRotate skips the climb because
					// that retreat began near the ring's height.
					SetEnemyMove(false,-managerData.formationMoveSpeed);

					curRSpeed =  managerData.rSpeedAround ;

					if(isToRotate)
					{
						isToRotate = false;
						SetStateType(StateType.AroundRotate);
					}
					else{
						SetStateType(StateType.MoveUp);
					}
				}
			}
			break;
		case StateType.MoveUp:
			{
				rotateTF.Rotate(Vector3.up,curRSpeed * Time.deltaTime);

				float tmpH = Player.Instance.curTransform.position.y + managerData.formationMaxH;
				curPos = myTF.position;
				curPos.y = Mathf.Lerp(curPos.y,tmpH,managerData.moveSpeed * Time.deltaTime);

				myTF.position = curPos;

				if(Mathf.Abs(myTF.position.y - tmpH) <= 0.02f)
				{
					curPos.y = tmpH;
					myTF.position = curPos;

					SetStateType(StateType.AroundRotate);
				}
			}
			break;
		case StateType.Wait:
			{
				// Retries every 0.5 s until every member reports IsCanFormation.
				if(Time.time > formationTm)
				{
					if(!CheckIsCanFormation())
					{
						formationTm = Time.time + 0.5f;
					}
					else{
						checkInPlaceCD = Time.time + 0.5f;
						checkInPlaceTm = Time.time + 5f;
						myTF.position = GetMyTFPosition();
						// Recentres and unrotates rotateTF so FormationPre's slots are computed
						// from a clean frame.
						rotateTF.eulerAngles = Vector3.zero;

						SetStateType(StateType.CheckInPlace);
						// Uses a tight radius of 2, not formationMaxR; the retreat from
						// CheckInPlace spreads the ring afterwards.
						FormationPre(2f);
					}
				}
			}
			break;
		case StateType.CheckInPlace:
			{
				if(Time.time > checkInPlaceTm)
				{
					targetEnemy = GetTargetEnemy();
					SetStateType(StateType.MoveToFlyEnemy);
					return;
				}

				if(Time.time > checkInPlaceCD)
				{
					if(CheckInPlace())
					{
						// isChangeFormation clears only when every member is parented under
						// rotateTF.
						if(flyEnemys.Count == rotateTF.childCount)
						{
							isChangeFormation = false;
						}
						// If member 0 is still within 3 units, e.g. on the radius-2 ring, members
						// are pushed outward and then return to AroundRotate.
						if(Vector3.Distance(flyEnemys[0].curTransform.position,myTF.position) > 3)
						{
							SetStateType(StateType.AroundRotate);
						}
						else{
							isToRotate = true;

							moveToAttackTm = managerData.formationMoveTm;
							SetEnemyMove (true,-managerData.formationMoveSpeed);

							SetStateType(StateType.MoveAway);
						}
					}
					else{
						// Not all in place: re-check in 0.1 s until the deadline.
						checkInPlaceCD = Time.time + 0.1f;
					}
				}
			}
			break;
		case StateType.ChangeFormation:
			{
				if(Time.time > checkChangeOkTm)
				{
					// Any member still moving to its point or not in Formation sends the group
					// back to CheckInPlace with a new 5 s deadline.
					if(GetIsChangeOk() && CheckInPlace())
					{
						isChangeFormation = false;
						SetStateType(StateType.AroundRotate);
					}
					else{
						checkInPlaceCD = Time.time + 0.5f;
						checkInPlaceTm = Time.time + 5f;
						SetStateType(StateType.CheckInPlace);
					}
				}
			}
			break;
		case StateType.MoveToFlyEnemy:
			{
				float moveZ = targetEnemy.curTransform.position.z - myTF.position.z;
				
				// Closes in along z until within formationMaxR + 3 of the straggler, or stops if
				// it died.
				if(Mathf.Abs(moveZ) >= managerData.formationMaxR + 3f)
				{
					Vector3 dir = moveZ > 0 ? Vector3.forward : Vector3.back;
					myTF.Translate (dir * managerData.moveSpeed * Time.deltaTime);

					isNearTarget = false;
				}
				else{
					isNearTarget = true;
				}

				if(targetEnemy.isDead)
				{
					isNearTarget = true;
				}

				if(isNearTarget)
				{
					checkInPlaceCD = Time.time + 0.5f;
					checkInPlaceTm = Time.time + 3f;
					for(int i = 0;i < flyEnemys.Count;i++){
						// Re-targets only members not yet in formation that have a slot; the
						// deadline shortens to 3 s.
						if(!flyEnemys[i].isFormation && i < localPos.Count)
						{
							flyEnemys[i].ResetTarget(rotateTF.TransformPoint(localPos[i]));
						}
					}
					SetStateType(StateType.CheckInPlace);
				}
			}
			break;
		}
	}

	//设置Drone的状态
	private void SetEnemyMove(bool isMove,float speed)
	{
		// Positive speed is used for the inward move, the negated speed for retreats.
		for(int i = 0;i < flyEnemys.Count;i++)
		{
			flyEnemys[i].SetFormationMove(isMove,speed);
		}
	}

	//设置攻击预兆
	public void SetCheckAttack(bool isCheck)
	{
		for(int i = 0;i < flyEnemys.Count;i++)
		{
			flyEnemys[i].SetAttackPre(isCheck);
		}
	}

	//被玩家击中,Drone编队被减速打断
	public void SetMoveAway()
	{
		// Ignored while already retreating; clearing isToRotate makes the retreat end in MoveUp.
		if(curStateType == StateType.MoveAway)
			return;

		isToRotate = false;
		moveToAttackTm = managerData.formationMoveTm;
		SetEnemyMove (true,-managerData.formationMoveSpeed);

		SetStateType(StateType.MoveAway);
	}

	//重新编队
	private float formationTm;

	//被盗取后等待cd
	public void OverFormation()
	{
		// Ignored while waiting, so repeated calls do not push the regroup time further out.
		if(curStateType == StateType.Wait)
			return;

		formationTm = Time.time + managerData.formationCD;

		SetStateType(StateType.Wait);
	}

	/// <summary>
	/// 一固定间隔进行编队
	/// </summary>
	private bool CheckIsCanFormation()
	{
		bool isCanFormation = true;

		for(int i = 0;i < flyEnemys.Count;i++)
		{
			if(!flyEnemys[i].IsCanFormation())
			{
				isCanFormation = false;
				break;
			}
		}

		return isCanFormation;
	}

	//编队
	private void FormationPre(float R)
	{
		// Lays out slots at radius R and sends each member to its world point.
		GetBornPos(R);
		for(int i = 0;i < flyEnemys.Count;i++){
			flyEnemys[i].FormationPre(rotateTF.TransformPoint(localPos[i]));
		}
	}

	//铰接编组
	private void ChangeFormation()
	{
		GetChangeBornPos();
		for(int i = 0;i < flyEnemys.Count;i++)
		{
			// Members not yet under rotateTF fly in via FormationPre; members already in the ring
			// glide at double speed, and the anchor stays put.
			if(flyEnemys[i].curTransform.parent.name.IndexOf("Rotate") < 0)
			{
				flyEnemys[i].FormationPre(rotateTF.TransformPoint(localPos[i]));
			}
			else{
				if(i != centerIndex)
				flyEnemys[i].ChangeFormation(rotateTF.TransformPoint(localPos[i]),2f * managerData.formationMoveSpeed);
			}
		}
	}

	//是否变换完成
	private bool GetIsChangeOk()
	{
		bool isChangeOk = true;

		for(int i = 0;i < flyEnemys.Count;i++)
		{
			if(flyEnemys[i].isToPoint)
			{
				isChangeOk = false;
				break;
			}
		}

		return isChangeOk;
	}

	/// <summary>
	/// 检测集群是否完成编组
	/// </summary>
	/// <returns><c>true</c>, 检测结束, <c>false</c> 检测没有结束.</returns>
	private bool CheckInPlace()
	{
		bool isInPlace = true;
		for(int i = 0;i < flyEnemys.Count;i++)
		{
			// Members whose index has no slot are ignored; all others must be in
			// Enemy.StateType.Formation.
			if(i < localPos.Count && flyEnemys[i].curStateType != Enemy.StateType.Formation)
			{
				isInPlace = false;
				break;
			}
		}

		return isInPlace;
	}

	private FlyEnemy GetTargetEnemy()
	{
		// Nearest member not in formation; null if every member is in formation.
		FlyEnemy tmpTarget = null;
		float minDis = 10000f;
		for(int i = 0;i < flyEnemys.Count;i++)
		{
			if(!flyEnemys[i].isFormation)
			{
				if(tmpTarget == null)
				{
					minDis = Vector3.Distance(myTF.position,flyEnemys[i].curTransform.position);
					tmpTarget = flyEnemys[i];
				}
				else{
					if(minDis > Vector3.Distance(myTF.position,flyEnemys[i].curTransform.position))
					{
						minDis = Vector3.Distance(myTF.position,flyEnemys[i].curTransform.position);
						tmpTarget = flyEnemys[i];
					}
				}
			}
		}

		return tmpTarget;
	}

	private bool isNearTarget;
	private FlyEnemy targetEnemy;

	//检测编队坐标
	private float checkInPlaceCD;

	//防止出边界
	private Vector3 GetMyTFPosition()
	{
		// Anchor sits formationMaxH above the player. Within formationMaxR + 3 of the nearer door,
		// z is pushed out: with R = 4 and door 0 at z = 0, z becomes 7; on a tie door 1 is used.
		Vector3 tmpPos = Player.Instance.curTransform.position;
		tmpPos.y += managerData.formationMaxH;

		float doorXZ1 = Vector3.Distance(tmpPos,LevelManger.Instance.doorTFs[0].position);
		float doorXZ2 = Vector3.Distance(tmpPos,LevelManger.Instance.doorTFs[1].position);

		if(doorXZ1 < doorXZ2)
		{
			if(doorXZ1 <= managerData.formationMaxR + 3f)
			{
				tmpPos.z = LevelManger.Instance.doorTFs[0].position.z + managerData.formationMaxR + 3f;
			}
		}
		else{
			if(doorXZ2 <= managerData.formationMaxR + 3f)
			{
				tmpPos.z = LevelManger.Instance.doorTFs[1].position.z - managerData.formationMaxR - 3f;
			}
		}

		return tmpPos;
	}

	//玩家死后,Drone编队不再操作
	public void SetPlayerDead(bool isDead)
	{
		// While set, Update returns at once and the ring freezes.
		if(isPlayerDead == isDead)
		{
			return;
		}
		isPlayerDead = isDead;
	}
}
