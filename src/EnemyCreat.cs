/*
 * Runs a spawn room that starts when the player, or in some chapters a pet, enters its trigger: it
 * closes the doors, locks the camera between them and, after FirstEnemyCreatTm, starts spawning.
 * Update then calls createEnemyWithWaves, which counts WaitTime down and calls CreatEnemy to spawn
 * one entry of the current wave at a time and move on to the next wave. A wave with bosses starts
 * the StartSetBoss coroutine, which spawns them after a two-second alarm and sets isCreatBoss.
 * While bosses are alive, the wave index loops back to the boss wave so its minions keep coming.
 * Once spawning is over and LevelManger's normal and boss counters reach zero, SetAttackUnLock
 * opens the doors and restores the camera limits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class EnemyCreat : MonoBehaviour
{
	[Serializable]
	public class CameraScene
	{
		public float deepth = 0f;

		public float heigh = 0f;

		public float wide = 0f;

		public float tm = 0f;
	}

	[Serializable]
	public class BossClass
	{
		public GameObject Obj;

		public bool isCreatWithPlayerPos;

		[VisibilityWithBool("isCreatWithPlayerPos", false)]
		public Transform CreatPos;

		[VisibilityWithBool("isCreatWithPlayerPos", true)]
		public bool IsLeft;

		[VisibilityWithBool("isCreatWithPlayerPos", true)]
		public float CreatPositionOfView = 1f;

		public int[] enemyLevel;

		public int[] enemyBuffLevel;

		public EnemyComeAnimation enemyCome;

		public bool isKeyEnemy;

		[Tooltip("与boss同一波怪物的第一次生成时间")]
		public float firstWaveDelay = 5f;

		[Tooltip("与boss同一波怪物第一次生成之后的每波生成时间")]
		public float waveDelay = 10f;
	}

	[Serializable]
	public class Wave
	{
		public EnemyClass[] Enemys;

		public BossClass[] BossEnemys;

		/// <summary>
		/// The default equals the wait used elsewhere to mean "wait until the field is cleared", so
		/// the wave starts only when createEnemyWithWaves zeroes WaitTime.
		/// </summary>
		public float creatDelayTm = 1000000f;
	}

	public enum DoorEnum
	{
		Move,
        Light
    }

    /// <summary>
    /// The same value is written as a literal in several places to park WaitTime until another
    /// condition zeroes it.
    /// </summary>
    private const float MAX_WAIT_TIME = 1000000f;

	public bool isFlyShoot = false;

	/// <summary>
	/// Set to Light and never changed here, so the doors are shown and hidden rather than tweened.
	/// </summary>
	private DoorEnum _doorEnum = DoorEnum.Light;
	
	public Transform[] DoorTFs;

	private float DoorMoveLocalY;

	private float DoorMoveTime = 0.5f;

	public GameObject PoSui;

	public AudioClip PoSuiAC;

	public float FirstEnemyCreatTm;

	public Wave[] EnemyWaves;

	private Enemy LastBiontOfWave;

	private Enemy keyEnemy;

	private bool isSpawnOver = false;

	private bool isModeStart = false;

	private bool isModeOver = false;

	private bool isCreatBoss = false;

	private bool isCreatingBoss = false;

	private float WaitTime = 0f;

	/// <summary>
	/// CurWaveI indexes EnemyWaves; CurBiontCreatI is the next entry of that wave's Enemys to
	/// spawn.
	/// </summary>
	private int CurWaveI = 0;

	private int CurBiontCreatI = 0;

	/// <summary>
	/// Wave index that CreatEnemy jumps back to while bosses remain, so that wave's minions repeat.
	/// </summary>
	private int bossEnemyCreatLoopI = 0;

	private Vector3 creatPos = Vector3.zero;

	private Enemy boss;

	/// <summary>
	/// Makes waveDelayTmWhenBossStay apply once per cleared minion wave during a boss fight;
	/// CreatEnemy clears it after the boss wave's last minion.
	/// </summary>
	private bool isSetDelay = false;

	[NonSerialized]
	public bool isHaveSceneEnemy;

	/// <summary>
	/// Until the first CreatEnemy call, an empty field zeroes WaitTime only if scene enemies exist.
	/// </summary>
	private bool isFirstWave;

	private float waveDelayTmWhenBossStay = 0f;

	private bool isBossDeadBefore = false;

	/// <summary>
	/// Resets the spawn cursor. isSetDelay starts true so the boss-fight delay path stays off until
	/// a boss wave clears it.
	/// </summary>
	private void OnEnable()
	{
		CurWaveI = 0;
		CurBiontCreatI = 0;
		isFirstWave = true;
		if (EnemyWaves.Length > 0)
		{
			WaitTime = EnemyWaves[CurWaveI].creatDelayTm;
		}
		else
		{
			WaitTime = 1000000f;
		}
		isSetDelay = true;
	}

	/// <summary>
	/// Called whenever WaitTime reaches zero. Each call does one step: start bosses, spawn one
	/// entry, or move to the next wave.
	/// </summary>
	private void CreatEnemy()
	{
		if (CurWaveI < EnemyWaves.Length)
		{
			// Scene enemies are credited as a wave only once, on the first spawn step.
			if (isHaveSceneEnemy)
			{
				isHaveSceneEnemy = false;
				LevelManger.Instance.curKillEnemyWaveNum++;
				LevelManger.Instance.curShowKillEnemyWaveNum++;
			}
			isFirstWave = false;
			// StartCoroutine runs StartSetBoss up to its first yield, so isCreatingBoss is already
			// true and this branch cannot run twice for one fight.
			if (EnemyWaves[CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss)
			{
				StartCoroutine(StartSetBoss(EnemyWaves[CurWaveI].BossEnemys));
				bossEnemyCreatLoopI = CurWaveI;
				waveDelayTmWhenBossStay = EnemyWaves[CurWaveI].BossEnemys[0].waveDelay;
				// CurBiontCreatI is not advanced, so the next call (say 5 s later with
				// firstWaveDelay 5) takes the branch below and spawns this wave's minions.
				WaitTime = EnemyWaves[CurWaveI].BossEnemys[0].firstWaveDelay;
			}
			else if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length)
			{
				creatPos = GetSpawnPoint(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);
				Enemy component = ((Component)ResourcePool.Instance.Spawn(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, Quaternion.identity)).GetComponent<Enemy>();
				if (component != null)
				{
					component.SpawnInit(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);
				}
				if (CurBiontCreatI <= EnemyWaves[CurWaveI].Enemys.Length)
				{
					// The NextTime of the entry just spawned sets the gap before the next step.
					WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
				}
				// Example: with waveMutiple 3 and two waves counted, spawning the first entry of a
				// wave sets isWaveCreate.
				if (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].chapterGoalType == ChapterGoalType.EnemyWaveMutiple && LevelManger.Instance.curKillEnemyWaveNum == LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].waveMutiple - 1 && CurBiontCreatI == 0)
				{
					LevelManger.Instance.isWaveCreate = true;
				}
				CurBiontCreatI++;
				// After a boss wave's last minion, wait until the field clears; clearing
				// isSetDelay lets createEnemyWithWaves then apply waveDelayTmWhenBossStay.
				if (isCreatingBoss && CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
				{
					isSetDelay = false;
					WaitTime = 1000000f;
					LastBiontOfWave = component;
				}
			}
			else
			{
				// Tutorial hook, fired once while no chapter has been passed.
				if (DataManager.Instance.savePassChapterI < 0 && DataManager.Instance.isFirstHurt)
				{
					DataManager.Instance.isFirstHurt = false;
					UIManager.mInstance.panelGame.SetSkill0Teach();
				}
				// This step is reached one NextTime after the last entry spawned, so each wave
				// ends with that gap.
				CurWaveI++;
				CurBiontCreatI = 0;
				if (CurWaveI < EnemyWaves.Length)
				{
					WaitTime = EnemyWaves[CurWaveI].creatDelayTm;
				}
				LevelManger.Instance.curKillEnemyWaveNum++;
				LevelManger.Instance.curShowKillEnemyWaveNum++;
				// Example: boss wave 2 finishes, CurWaveI becomes 3, then is reset to 2 while
				// curAttackBossEnemyNum > 0.
				if (isCreatingBoss && LevelManger.Instance.curAttackBossEnemyNum > 0)
				{
					CurWaveI = bossEnemyCreatLoopI;
				}
			}
			return;
		}
		// An empty wave list still counts as one finished wave.
		if (EnemyWaves.Length <= 0)
		{
			LevelManger.Instance.curKillEnemyWaveNum++;
			LevelManger.Instance.curShowKillEnemyWaveNum++;
		}
		WaitTime = 1000000f;
		if (LevelManger.Instance.curAttackNormalEnemyNum <= 0 && LevelManger.Instance.curAttackBossEnemyNum <= 0)
		{
			isSpawnOver = true;
		}
	}

	/// <summary>
	/// Shows the boss alarm, waits two seconds, then spawns every boss in the array.
	/// </summary>
	private IEnumerator StartSetBoss(BossClass[] BossEnemys)
	{
		UIManager.mInstance.panelGame.BossAlarm();
		isCreatingBoss = true;
		yield return new WaitForSeconds(2f);
		for (int i = 0; i < BossEnemys.Length; i++)
		{
			if (BossEnemys[i].isCreatWithPlayerPos)
			{
				creatPos = Player.Instance.transform.position;
				creatPos.x = LevelManger.Instance.layerXs[0];
				if (BossEnemys[i].IsLeft)
				{
					float PosZ4 = creatPos.z - CameraManager.Instance.GetCameraView() * BossEnemys[i].CreatPositionOfView;
					// If the left-side point would reach the left door's z, the boss is placed the
					// same distance to the right instead; fly-shoot rooms skip this check.
					if (!isFlyShoot && PosZ4 <= DoorTFs[0].position.z)
					{
						PosZ4 = creatPos.z + CameraManager.Instance.GetCameraView() * BossEnemys[i].CreatPositionOfView;
					}
					creatPos.Set(creatPos.x, creatPos.y, PosZ4);
					creatPos = getPosition(creatPos);
				}
				else
				{
					float PosZ3 = creatPos.z + CameraManager.Instance.GetCameraView() * BossEnemys[i].CreatPositionOfView;
					if (!isFlyShoot && PosZ3 >= DoorTFs[1].position.z)
					{
						PosZ3 = creatPos.z - CameraManager.Instance.GetCameraView() * BossEnemys[i].CreatPositionOfView;
					}
					creatPos.Set(creatPos.x, creatPos.y, PosZ3);
					creatPos = getPosition(creatPos);
				}
			}
			else
			{
				creatPos = BossEnemys[i].CreatPos.position;
			}
			// Only the last spawned boss stays in this field, so Update shows the health of that
			// one.
			boss = ((Component)ResourcePool.Instance.Spawn(BossEnemys[i].Obj, creatPos, Quaternion.identity)).GetComponent<Enemy>();
			if (!(boss != null))
			{
				continue;
			}
			// Leaves the loop if the game ended during the alarm; isCreatBoss is still set below.
			if (GameManager.Instance.gamestate == GameState.Failed || GameManager.Instance.gamestate == GameState.Win)
			{
				break;
			}
			((Component)boss).gameObject.SetActive(true);
			EnemyClass enemyClass = new EnemyClass();
			enemyClass.enemyLevel = BossEnemys[i].enemyLevel;
			enemyClass.enemyBuffLevel = BossEnemys[i].enemyBuffLevel;
			enemyClass.enemyCome = BossEnemys[i].enemyCome;
			enemyClass.isKeyEnemy = BossEnemys[i].isKeyEnemy;
			boss.SpawnInit(enemyClass);
			// The boss music starts once, with the first boss.
			if (i == 0)
			{
				SoundManager.self.SetPlayBgAC(SoundManager.self.bg_boss);
			}
		}
		isCreatBoss = true;
	}

	/// <summary>
	/// Shortens or resets WaitTime according to the field, then counts it down and spawns when it
	/// expires.
	/// </summary>
	private void createEnemyWithWaves()
	{
		// With no normal enemies left, the rest of the wait is skipped; during a boss fight the
		// boss-stay delay is used once instead.
		if (LevelManger.Instance.curAttackNormalEnemyNum <= 0)
		{
			if (isHaveSceneEnemy || !isFirstWave)
			{
				if (!isCreatingBoss)
				{
					WaitTime = 0f;
				}
				else if (!isSetDelay)
				{
					isSetDelay = true;
					WaitTime = waveDelayTmWhenBossStay;
				}
			}
		}
		else if (LevelManger.Instance.keyEnemy != null && LevelManger.Instance.keyEnemy.isDead)
		{
			LevelManger.Instance.keyEnemy = null;
			WaitTime = 0f;
		}
		WaitTime -= Time.deltaTime;
		if (WaitTime <= 0f)
		{
			CreatEnemy();
		}
	}

	/// <summary>
	/// Keeps the boss health bar up to date and decides between spawning and ending the room.
	/// </summary>
	private void Update()
	{
		if (isCreatBoss)
		{
			// The bar stops updating after the boss's health first reaches zero.
			if (GameManager.Instance.gamestate != GameState.Failed && GameManager.Instance.gamestate != GameState.Win && boss != null && !isBossDeadBefore)
			{
				if (UIManager.mInstance.GetUIObject(EnumUIType.GamePanel) == null)
				{
					UIManager.mInstance.OpenUI(EnumUIType.GamePanel);
				}
				UIManager.mInstance.panelGame.UpdateMonsterHp(isExist: true, boss.curHp, boss.HP, boss.enemyType);
				if (boss.curHp <= 0f)
				{
					isBossDeadBefore = true;
				}
			}
			if (LevelManger.Instance.curAttackNormalEnemyNum <= 0 && LevelManger.Instance.curAttackBossEnemyNum <= 0)
			{
				isSpawnOver = true;
			}
		}
        // Spawning pauses while the enemy count is at maxEnemyCount, during a fatal skill, or
        // during a player QTE.
        if (isModeStart && !isModeOver && LevelManger.Instance.LevelEnemys.Count < LevelManger.Instance.maxEnemyCount && !LevelManger.Instance.isCurUseFatalSkill && Player.Instance.stateType != PlayerStateType.QTE)
        {
            if (isSpawnOver || LevelManger.Instance.isGameOver || GameManager.Instance.gamestate == GameState.Win)
            {
                if (LevelManger.Instance.curAttackNormalEnemyNum <= 0 && LevelManger.Instance.curAttackBossEnemyNum <= 0)
                {
                    // In a boss fight the room waits for isCreatBoss, since the counters can read
                    // zero during the two-second alarm.
                    if (isCreatingBoss)
                    {
                        if (isCreatBoss)
                        {
                            SetAttackUnLock();
                            isModeOver = true;
                        }
                    }
                    else
                    {
                        SetAttackUnLock();
                        isModeOver = true;
                    }
                }
            }
            else
            {
                createEnemyWithWaves();
            }
        }
    }

    /// <summary>
    /// Opens the room: doors are lowered or broken with an effect and sound, then door references
    /// and camera limits go back to CameraManager's originals.
    /// </summary>
    private void SetAttackUnLock()
    {
		if (!isFlyShoot)
		{
            for (int i = 0; i < DoorTFs.Length; i++)
            {
                if (_doorEnum == DoorEnum.Move)
                {
                    DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y - DoorMoveLocalY, DoorMoveTime);
                }
                else
                {
                    ResourcePool.Instance.Spawn(PoSui, DoorTFs[i].position, Quaternion.identity);
                    SoundManager.self.SetEffectAC(PoSuiAC);
                    DoorTFs[i].gameObject.SetActive(false);
                }
            }
            LevelManger.Instance.doorTFs = CameraManager.Instance.OriDoorTFs;
            CameraManager.Instance.SetMoveLimit(CameraManager.Instance.OriDoorTFs[0], CameraManager.Instance.OriDoorTFs[1]);
            LevelManger.Instance.isInAttackRoom = false;
        }
    }

	private void OnTriggerEnter(Collider other)
	{
		// isModeStart only turns true after FirstEnemyCreatTm. A pet can start the room only when
		// a chapter is selected and its bePlayerOnPet flag is set.
		if (!isModeStart && (other.CompareTag("Player") || (DataManager.Instance.selectChapterI >= 0 && LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet && other.CompareTag("Pet"))))
		{
			StartSpawnEnemy();
		}
	}

	/// <summary>
	/// Schedules the start of spawning after FirstEnemyCreatTm, then locks the camera between the
	/// doors and shows or raises them right away.
	/// </summary>
	private void StartSpawnEnemy()
	{
		Tool.SetCoroutine(this, delegate
		{
			LevelManger.Instance.curShowKillEnemyWaveNum += CurWaveI + 1;
			ShowEnemyWaves();
			isModeStart = true;
		}, FirstEnemyCreatTm);
		LevelManger.Instance.SortBoards();
		LevelManger.Instance.InitLayerX(Player.Instance.transform.position.x);
        LevelManger.Instance.isInAttackRoom = true;
		if (!isFlyShoot)
		{
			LevelManger.Instance.doorTFs = DoorTFs;
		}
		LastBiontOfWave = null;
		CameraManager.Instance.followType = CameraFollowType.LockScreen;
		if (!isFlyShoot)
		{
			CameraManager.Instance.SetMoveLimit(DoorTFs[0], DoorTFs[1]);
			for (int i = 0; i < DoorTFs.Length; i++)
			{
				if (_doorEnum == DoorEnum.Move)
				{
					DoorTFs[i].DOLocalMoveY(DoorTFs[i].localPosition.y + DoorMoveLocalY, DoorMoveTime);
				}
				else
				{
					DoorTFs[i].gameObject.SetActive(true);
				}
			}
		}
	}

	private void ShowEnemyWaves()
	{
	}

	/// <summary>
	/// Casts down from 50 units above the point for 100 units against the ground layer, so ground
	/// within 50 units above or below is found; otherwise the point is returned unchanged.
	/// </summary>
	private Vector3 getPosition(Vector3 Point)
	{
		if (Physics.Raycast(Point + Vector3.up * 50f, -Vector3.up, out RaycastHit hitInfo, 100f, (int)ConstData.GroundLayerMask))
		{
			return hitInfo.point;
		}
		return Point;
	}

	/// <summary>
	/// Also hits bridges; on a miss it keeps x and z but takes the player's height.
	/// </summary>
	private Vector3 GetFlyShootPos(Vector3 point)
	{
		if (Physics.Raycast(point + Vector3.up * 50f, -Vector3.up, out RaycastHit hitInfo, 100f, (int)ConstData.BridgeLayerMask | (int)ConstData.GroundLayerMask))
		{
			return hitInfo.point;
		}
        return new Vector3(point.x, Player.Instance.curTransform.position.y, point.z);
	}

	/// <summary>
	/// Any spawnPointType not listed returns Vector3.zero.
	/// </summary>
	private Vector3 GetSpawnPoint(EnemyClass enemyClass)
	{
		Vector3 result = Vector3.zero;
		switch (enemyClass.spawnPointType)
		{
		case SpawnPointType.SpawnPoint:
			result = enemyClass.CreatPos.position;
			break;
		case SpawnPointType.WithPoint:
			result = GetPointWithScreen(enemyClass, enemyClass.CreatPos.position);
			break;
		case SpawnPointType.WithPlayer:
			result = GetPointWithScreen(enemyClass, new Vector3(LevelManger.Instance.layerXs[0], Player.Instance.curTransform.position.y, Player.Instance.curTransform.position.z));
			break;
		case SpawnPointType.FlyShoot:
		{
			Vector3 targetPos = CameraManager.Instance.GetTargetPos(Player.Instance.curTransform, enemyClass.spawnPoint);
			// A spawnPoint.y of 100 or more makes the target snap to ground or bridge; smaller
			// values use the camera target as is.
			result = ((!(enemyClass.spawnPoint.y >= 100f)) ? targetPos : GetFlyShootPos(targetPos));
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Unlike boss placement, minions are clamped three units inside the doors. Example: door z
	/// -20, player z -10, view 15, factor 1 gives -25, clamped to -17.
	/// </summary>
	private Vector3 GetPointWithScreen(EnemyClass enemyClass, Vector3 creatPos)
	{
		if (enemyClass.IsLeft)
		{
			float num = creatPos.z - CameraManager.Instance.GetCameraView() * enemyClass.CreatPositionOfView;
			if (num <= DoorTFs[0].position.z + 3f)
			{
				num = DoorTFs[0].position.z + 3f;
			}
			creatPos.Set(creatPos.x, creatPos.y, num);
			creatPos = getPosition(creatPos);
		}
		else
		{
			float num2 = creatPos.z + CameraManager.Instance.GetCameraView() * enemyClass.CreatPositionOfView;
			if (num2 >= DoorTFs[1].position.z - 3f)
			{
				num2 = DoorTFs[1].position.z - 3f;
			}
			creatPos.Set(creatPos.x, creatPos.y, num2);
			creatPos = getPosition(creatPos);
		}
		return creatPos;
	}

	/// <summary>
	/// Editor-only check that logs invalid wave settings.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void CheckEnemySet()
	{
		for (int i = 0; i < EnemyWaves.Length; i++)
		{
			for (int j = 0; j < EnemyWaves[i].Enemys.Length; j++)
			{
				if (EnemyWaves[i].Enemys[j].spawnPointType == SpawnPointType.WithPlayer && EnemyWaves[i].Enemys[j].enemyCome == EnemyComeAnimation.DefaultIdle)
				{
					Debug.LogError(string.Format("屌丝，如果怪物的出场方式是DefaultIdle，那么它的出生点不能是isCreatWithPlayerPos。错误的是：{0},第{1}波的第{2}个怪物", ((UnityEngine.Object)base.transform.parent).name, i, j));
				}
			}
		}
        if (isHaveSceneEnemy && EnemyWaves.Length > 0 && EnemyWaves[0].creatDelayTm < MAX_WAIT_TIME)
        {
            Debug.LogError($"屌丝，如果有场景怪，那么第一波生成怪物的creatDelayTm最好是1000000，除非你希望场景怪未消灭完时就生成怪物。");
        }
    }
}
