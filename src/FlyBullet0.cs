/*
 * Straight-flying projectile that speeds up each frame and hits the nearest collider on the
 * opposing layer along its path. OnEnable sets an absolute expiry time and, for pet bullets, loads
 * attack and critical stats for the current pet's level. Update recycles the bullet on expiry or
 * once it leaves the camera. It then raycasts one frame of travel ahead, damages Enemy-tagged hits
 * through AttackEnemy and GetDamage, recycles on any hit, and moves the bullet.
 */
using System;
using PathologicalGames;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlyBullet0 : RoleSpawn
{
	public enum SelfType
	{
		Player,
		Enemy,
		Pet
	}
	public SelfType selfType;

	[VisibilityWithEnumAttribute("selfType", true, (int)SelfType.Pet)]
	public PetType petType;
	
	public float moveSpeed;
	public float acceleration;
	public GameObject DeadEffect;
	
	
	private Transform  myTF;
	public bool isAutoDestroy;
	[VisibilityWithBoolAttribute("isAutoDestroy", true)]
	public float autoDestroyDelayTime;
	private float curAutoDestroyDelayTime;
	private float curMoveSpeed;
	private int curAttack;
	private LayerMask curLayMask;
	private Vector3 DestroyV3;
	private float AttackBase;
	private float CritRate;
	private float CritDamage;
	private RaycastHit Hit;
	private Transform HitTF;
	

	private void Awake()
	{
		if(selfType == SelfType.Player||selfType == SelfType.Pet)
		{
			curLayMask = ConstData.EnemyLayerMask;
		}else if(selfType == SelfType.Enemy)
		{
			curLayMask = ConstData.PlayerLayerMask;
		}
	}

	void Start ()
	{
		myTF = transform;
	}
	
	void OnEnable()
	{
		// Absolute deadline: enabled at time 12 with a delay of 3, the bullet is recycled once
		// Time.time reaches 15.
		curAutoDestroyDelayTime =  autoDestroyDelayTime + Time.time;
		curMoveSpeed = moveSpeed;
		if (selfType == SelfType.Pet)
		{
			AttackBase = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].atk;
			CritRate = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critRate;//暴击几率
			CritDamage = ConfigData.Instance().petConfigData[(int)petType][(int)DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].critDamage;//暴击伤害		
		}
	}
	void Update ()
	{
		if (curAutoDestroyDelayTime <= Time.time || !CameraManager.Instance.CheckIsInCamera(myTF))
		{
			Pool.SetRecycleOrDestroy(gameObject);
		}

		// The ray length equals this frame's step, so a target inside the next step is found
		// before the Translate below could carry the bullet past it.
		if (Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed * Time.deltaTime, curLayMask))
		{
			HitTF = Hit.transform;
			if (HitTF.gameObject.CompareTag("Enemy"))
			{
				AttackEnemy(HitTF.gameObject.GetComponent<Enemy>());
			}
			else if (HitTF.gameObject.CompareTag("Player"))
			{
			}
			Pool.SetRecycleOrDestroy(gameObject);
		}
		
		transform.Translate(Vector3.forward * curMoveSpeed * Time.deltaTime);
		curMoveSpeed += Time.deltaTime*acceleration;
	}

	void AttackEnemy(Enemy enemy)
	{
		Vector3 force = Player.Instance.curTransform.forward.normalized * damagePoint.force.z +
		                            Vector3.up * damagePoint.force.y;
		
		float damage = GetDamage(damagePoint.AttackArgument,damagePoint.Value);
		int rateNumber = UnityEngine.Random.Range(0, 100);
		AttackParam attackParam = new AttackParam();
		attackParam.setBound(damagePoint.isBound);
		attackParam.SetForce(force);
		// The buff is applied when a roll in [0, 0.99] is below the rate.
		attackParam.setAttackBuff(rateNumber / 100f < damagePoint.attackBuffRate ? damagePoint.attackbuff : AttackBuff.None);
		attackParam.SetHurtType(damagePoint.hurtType);
		attackParam.SetDamage(damage);
		attackParam.SetIsSkill(false);
		attackParam.SetIsAttackDown(false);
		
		attackParam.SetBuffLevel(0);
		
		attackParam.SetHurtEffectType(HurtEffectType.None);
		
		enemy.ReceiveAttack(attackParam);
	}
	
	public float GetDamage(float AttackArgument,float Value)
	{
		float getDamage;
		
		// Only the pet branch of OnEnable sets AttackBase and the crit fields, so other bullets
		// deal Value alone and skip the crit roll. Example: AttackBase 10, argument 1.5 and Value
		// 5 give 20, and a CritDamage of 0.5 turns a crit into 30.
		getDamage = AttackBase * AttackArgument + Value;//伤害
		if(CritRate > 0f) //暴击计算
		{
			// r runs from 1 to 99, so a CritRate of 0.3 crits for r from 1 to 29.
			int r = Random.Range(1,100);
			if (r < CritRate * 100)
			{
				getDamage += getDamage * CritDamage;
				DebugUtil.Info("暴击伤害" + getDamage+"，暴击率 " + CritDamage, true);
			}
		}
		
		
		return getDamage;
	}
}
