/*
 * Runs a single level. It keeps the live enemy list with boss and normal counts, and tallies
 * kills, combos, revives, dodges and elapsed time. Each frame while the game is running, it checks
 * the selected chapter's goals to fail or win the level. Enemies and scene pieces register through
 * the Add/Register methods, and the broadcast methods then loop over those lists. A win starts
 * SetGameWin, which scores stars from a second goal table, keeps the best star count in
 * DataManager and opens the end-of-chapter UI. Loading a level clears per-level lists, resets
 * counters through InitData and sets GameRun once the scene has loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManger : MonoBehaviour
{
    /// <summary>
    /// Passed to every enemy's SetInterrupt by SetStopAnimator, together with the stop flag.
    /// </summary>
    private const float MAX_TM = 100000f;

    /// <summary>
    /// Kill count per enemy type, filled by SetEnemyComboNum. CheckEnemyTypeKill compares it
    /// against goal amounts, and a type with no entry counts as zero kills.
    /// </summary>
    public Dictionary<EnemyType, int> CurKillEnemyTypes = new Dictionary<EnemyType, int>();
    /// <summary>
    /// Live enemies, kept in step with the boss and normal counters by AddEnemyInList and
    /// RemoveEnemyInList. AvoidEnemyOverlap re-sorts it by z every 20 frames, so any "first match"
    /// search over it follows z order rather than spawn order.
    /// </summary>
    public List<Enemy> LevelEnemys;    
    /// <summary>
    /// Assigned in Start, so other objects reading it before this component's Start see null.
    /// </summary>
    public static LevelManger Instance = null;
    public LevelType levelType = LevelType.Normal;

    private Transform groundPoint = null;    
    private List<Transform> groundPointList = null;    
    private Transform bossPoint = null;  
    private List<Transform> bossPointList = null;    
    private Transform skyPoint = null;    
    private List<Transform> skyPointList = null;    
    private Transform specialPoint = null;   
    private List<Transform> specialPointList = null;    
    public GameMode curGameMode;
    [Tooltip("限制怪物数量上限")]
    public int maxEnemyCount;
    /// <summary>
    /// Indexed by DataManager.Instance.selectChapterI. Its goals decide win and failure in Update.
    /// </summary>
    public LevelInfor[] levelInfors;
    /// <summary>
    /// Same chapter indexing as levelInfors, but used only after a win, by GetLevelStars, to count
    /// stars.
    /// </summary>
    public LevelInfor[] levelStarsInfors;
    [System.NonSerialized]
    public Transform[] doorTFs;
    [System.NonSerialized]
    public float MaxDodgeNum = 100;
    public int curKillEnemyWaveNum = 0;
    /// <summary>
    /// Not read or written anywhere here apart from being zeroed in InitData.
    /// </summary>
    public int curShowKillEnemyWaveNum = 0;
    public int curAttackNormalEnemyNum = 0;
    public int curAttackBossEnemyNum = 0;
    public bool isGameOver = false;
    public int curReviveNum = 0;
    public float curLevelUsedTm = 0;
    public int curPlayerCombo = 0;
    /// <summary>
    /// Length of the combo window in seconds. SetAddCombo copies it into curPlayerComoIntervalTm,
    /// which Update then counts down.
    /// </summary>
    public float PlayerComoIntervalTm = 0;
    public float curPlayerComoIntervalTm = 0;
    public int curPlayerMaxComboNum = 0;
    public int curLevelEnemyKillCnt = 0;
    [System.NonSerialized]
    public int KOCounts = 0;
    [System.NonSerialized]
    public float CurDodgeRate = 0;
    [System.NonSerialized]
    public bool IsRechiveGoal = false;
    [System.NonSerialized]
    public bool CurIsUsePet = false;
    [System.NonSerialized]
    public int curPetReviveCnt = 0;
    [System.NonSerialized]
    public int curLevelUseFatalSkillCnt = 0;
    [System.NonSerialized]
    public int curLevelDodgeAttackCnt = 0;
    [System.NonSerialized]
    public bool HaveUsePetAttack = false;
    [System.NonSerialized]
    public bool isPetDead = false;
    [System.NonSerialized]
    public bool isInAttackRoom = false;
    /// <summary>
    /// Seconds between dodge-rate increments while isInAttackRoom is set. dodgeAddIntervalTmNum is
    /// the amount added at each increment.
    /// </summary>
    public float dodgeAddIntervalTm = 0;
    public float dodgeAddIntervalTmNum = 0;
    /// <summary>
    /// Countdown to the next dodge-rate increment. InitData does not reset it, so a leftover
    /// countdown carries over into the next level.
    /// </summary>
    float dodgeAddTm = 0;
    public int StarsAchieves = 0;
    public bool isCurUseFatalSkill = false;
    [System.NonSerialized]
    public List<DynamicBuilding> db = new List<DynamicBuilding>();
    public int nowLinkSceneI = 0;
    [System.NonSerialized]
    public bool isPlayerCome = false;
    [System.NonSerialized]
    public SpaceShip spaceShip;
    [System.NonSerialized]
    public float GroundHighYPos = 0;
    [System.NonSerialized]
    public Enemy keyEnemy;
    [System.NonSerialized]
    public SpiderMother spiderMother;
    [System.NonSerialized]
    public bool isUseAppointRole = false;
    public AppointRoleProperty AppointRolePropertys = null;
    public AttackPlane curAttackPlane = AttackPlane.StaticPlane;
    [System.NonSerialized]
    public List<GroundBoard> groundBoards = new List<GroundBoard>();
    [System.NonSerialized]
    public float[] layerXs = new float[3];
    public float layerDistance = 0.2f;
    public bool isSort = false;
    [System.NonSerialized]
    public CinemaMgr cinemaMgrPlaying;

	/// <summary>
	/// Orders enemies by ascending world z. AvoidEnemyOverlap depends on this order to find
	/// neighbours.
	/// </summary>
	static Comparison<Enemy> SortEnemyCmp = (Enemy a, Enemy b)
		=> a.curTransform.position.z.CompareTo(b.curTransform.position.z);

	/// <summary>
	/// Orders ground boards by ascending world z. SortBoards uses it to derive each board's index.
	/// </summary>
	static Comparison<GroundBoard> SortBoardCmp = (GroundBoard left, GroundBoard right)
		=> left.transform.position.z.CompareTo(right.transform.position.z);

    private List<BlockCollider> blockColliders = new List<BlockCollider>();

    [System.NonSerialized]
    public TentacleSpawnPos[] tentacleSpawnPos = new TentacleSpawnPos[2];


    [System.NonSerialized]
    public bool isWaveCreate = false;

    void Start()
    {
        // Created before InitData runs, because InitData calls Clear on it.
        LevelEnemys = new List<Enemy>();
        Instance = this;
        InitData();
    }

    /// <summary>
    /// Resets per-level counters and references, and is called both on Start and at the start of
    /// every chapter load. Ground boards, block colliders, buildings, lane positions and dodgeAddTm
    /// are not reset here. The load methods and DestoryBuilding clear some of those lists.
    /// </summary>
    public void InitData()
    {
        curAttackNormalEnemyNum = 0;
        curAttackBossEnemyNum = 0;
        LevelEnemys.Clear();
        curKillEnemyWaveNum = 0;
        curShowKillEnemyWaveNum = 0;
        CurKillEnemyTypes.Clear();
        isGameOver = false;
        curReviveNum = 0;
        curLevelUsedTm = 0;
        curPlayerCombo = 0;
        curPlayerMaxComboNum = 0;
        KOCounts = 0;
        hadOpenPanel = false;
        IsRechiveGoal = false;
        curLevelEnemyKillCnt = 0;
        CurIsUsePet = false;
        curPetReviveCnt = 0;
        curLevelUseFatalSkillCnt = 0;
        curLevelDodgeAttackCnt = 0;
        HaveUsePetAttack = false;
        CurDodgeRate = 0;
        isPetDead = false;
        isInAttackRoom = false;
        isCurUseFatalSkill = false;
        nowLinkSceneI = 0;
        isPlayerCome = false;
        spaceShip = null;
        keyEnemy = null;
        spiderMother = null;
        isUseAppointRole = false;
        curAttackPlane = AttackPlane.StaticPlane;
        cinemaMgrPlaying = null;
        isWaveCreate = false;
    }


    /// <summary>
    /// Starts each frame at the number of chapter goals and is decremented once per goal found
    /// satisfied, including inside CheckEnemyTypeKill. It reaching 0 or less means every goal is
    /// met.
    /// </summary>
    int GoalAchieves = 0;
    bool isKillEnemyTypesAll = false;
    /// <summary>
    /// Ensures the win UI sequence in SetGameWin opens only once until InitData clears it.
    /// </summary>
    bool hadOpenPanel = false;
    /// <summary>
    /// Goal checks, win detection, enemy de-overlap, the combo timeout, dodge-rate growth and the
    /// level timer all run only while the game state is GameRun, the player exists and a chapter is
    /// selected. Failing or winning changes the state, which stops everything below from running on
    /// later frames.
    /// </summary>
    void Update()
    {
        if (GameManager.Instance.gamestate != GameState.GameRun || Player.Instance == null || DataManager.Instance.selectChapterI < 0)
            return;

        // Recomputed every frame because the goal checks below are re-evaluated from scratch
        // rather than remembered.
        GoalAchieves = levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length;
        for (int i = 0; i < levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            switch (levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:
                    CheckEnemyTypeKill(levelInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyMutiple:
                    CheckEnemyTypeKill(levelInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    // Needs an exact match of the wave count plus an empty enemy list. For a goal
                    // of 3 waves, clearing the third wave's last enemy satisfies it.
                    if (curKillEnemyWaveNum == levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple && LevelEnemys.Count <= 0)
                        if (isWaveCreate)
                            GoalAchieves--;
                    break;
                case ChapterGoalType.HpHave:
                    Player curPlayer = (CurIsUsePet ? SceneManager.Instance.nowPlayer : Player.Instance);
                    // The fraction of HP left must reach hpSurplus at every frame. The first frame
                    // it drops below, the level fails rather than merely missing the goal.
                    if (curPlayer.curHp / curPlayer.HpBase >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus)
                        GoalAchieves--;
                    else
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                    }
                    break;
                case ChapterGoalType.NoDead:
                    // Only the hero's death fails this goal. While a pet is in use, PetNoDead
                    // covers death instead.
                    if (Player.Instance && Player.Instance.isDead && !CurIsUsePet)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                        break;
                    }
                    else
                        GoalAchieves--;
                    break;
                case ChapterGoalType.Revive:
                    // Staying under the revive limit satisfies the goal. Dying again after
                    // reaching exactly the limit fails the level.
                    if (curReviveNum < levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount)
                        GoalAchieves--;
                    else if (curReviveNum == levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount && Player.Instance && Player.Instance.isDead)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                    }
                    break;
                case ChapterGoalType.TimeLimit:
                    // Also closes the game panel and tells enemies the player is dead via
                    // NoticeEnemy(true), unlike the other failure branches.
                    if (curLevelUsedTm > levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                        NoticeEnemy(true);
                    }
                    else
                        GoalAchieves--;
                    break;
                case ChapterGoalType.Combo:
                    if (curPlayerMaxComboNum >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.Rechive:
                    if (IsRechiveGoal)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    if (curLevelEnemyKillCnt >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.PetNoDead:
                    if (CurIsUsePet && Player.Instance && Player.Instance.isDead)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                        break;
                    }
                    else
                        GoalAchieves--;
                    break;
                case ChapterGoalType.HaveUseFatalSkill:
                    if (curLevelUseFatalSkillCnt >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].fatalSkillUseCnt)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.DodgeAttackCnt:
                    if (curLevelDodgeAttackCnt >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].DodgeAttackCnt)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.HaveUsePetAttack:
                    if (HaveUsePetAttack)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.UsePetToGoal:
                    if (CurIsUsePet)
                        GoalAchieves--;
                    break;
                case ChapterGoalType.Guard:
                    // The guarded ship dying fails the level. Otherwise, reaching the wave count
                    // satisfies the goal and calls SetWin on the ship on every frame this holds.
                    if (spaceShip != null && spaceShip.isDead)
                    {
                        GameManager.Instance.gamestate = GameState.Failed;
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
                        NoticeEnemy(true);
                        break;
                    }
                    else if (curKillEnemyWaveNum >= levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple)
                    {
                        GoalAchieves--;
                        spaceShip.SetWin();
                    }
                    break;
            }
        }

        // Winning also waits for the player to be grounded and out of a QTE. SetGameWin switches
        // the state to Win before its first yield, so Update returns early from the next frame and
        // the coroutine is started once.
        if ((GoalAchieves <= 0) && GameManager.Instance.gamestate != GameState.Failed && Player.Instance.isGround && Player.Instance.stateType != PlayerStateType.QTE)
        {
            StartCoroutine(SetGameWin());
        }

        // Runs the pairwise sort-and-push every 20th frame rather than every frame.
        if (Time.frameCount % 20 == 0)
            AvoidEnemyOverlap();

        // Combo timeout. For a 2-second window, hits at 0 s and 1.5 s give a combo of 2, and the
        // counter drops back to 0 at 3.5 s.
        if (curPlayerComoIntervalTm > 0)
        {
            curPlayerComoIntervalTm -= Time.deltaTime;
            if (curPlayerComoIntervalTm <= 0)
            {
                curPlayerCombo = 0;
                curPlayerComoIntervalTm = 0;
                Combo.self.SetConboNum(curPlayerCombo);
            }
        }

        // Adds dodgeAddIntervalTmNum once per interval while in an attack room, clamped to
        // MaxDodgeNum. For an interval of 1 and an amount of 10, the first add happens at once and
        // the rate reaches 100 after ten adds. The countdown keeps running even outside the room.
        if (isInAttackRoom && dodgeAddTm <= 0)
        {
            CurDodgeRate += dodgeAddIntervalTmNum;
            if (CurDodgeRate >= MaxDodgeNum)
            {
                CurDodgeRate = MaxDodgeNum;
            }
            dodgeAddTm = dodgeAddIntervalTm;
        }
        else if(dodgeAddTm>0)
        {
            dodgeAddTm -= Time.deltaTime;
        }

        // Counts only frames where the early-return checks passed, so loading and non-running
        // states add no time.
        curLevelUsedTm += Time.deltaTime;
    }

    /// <summary>
    /// Waits 0 s if any chapter goal is of type Rechive, otherwise 3 s, with the optional close-up
    /// camera aimed at GetCameraLookTarget. Stars and UI are applied only if the state is still Win
    /// after the wait.
    /// </summary>
    IEnumerator SetGameWin()
    {
        float waitTm = GetGoalHaveRechive() ? 0 : 3;
        GameManager.Instance.gamestate = GameState.Win;
        if (levelInfors[DataManager.Instance.selectChapterI].isHaveCameraProperty)
            CameraManager.Instance.SetCameraNear(levelInfors[DataManager.Instance.selectChapterI].cameraProperty, GetCameraLookTarget());
        yield return new WaitForSeconds(waitTm);

        if (GameManager.Instance.gamestate == GameState.Win)
        {
            GetLevelStars();
            // Keeps the best star count ever reached for this chapter, so a worse replay never
            // lowers it.
            if (StarsAchieves > DataManager.Instance.chapterStars[DataManager.Instance.selectChapterI])
                DataManager.Instance.chapterStars[DataManager.Instance.selectChapterI] = StarsAchieves;

            if (!hadOpenPanel && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
            {
                Singleton<UIManager>.mInstance.panelGame.WinTips();
                Player.Instance.ChangeRotation(true);
                // The callback re-checks the game panel and the player because either may be gone
                // by the time it runs. It then shows the chapter-end story panel if a dialog
                // exists for this chapter, or else the success panel with background music turned
                // off.
                Tool.SetCoroutine(this, () =>
                {
                    if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
                    {
                        if(Player.Instance != null)
                            Player.Instance.ChangeRotation(true);
                        if (StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterEnd) != null)
                        {
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelJuqing);
                            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelJuqing).GetComponent<PanelJuqing>().Init(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterEnd);
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                        }
                        else
                        {
                            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSuccess);
                            SoundManager.self.SetPlayBgAC(false);
                        }
                    }
                }, 2, false);
                hadOpenPanel = true;
            }
        }

    }

    /// <summary>
    /// Picks the first boss in LevelEnemys even if a closer enemy was already chosen. Otherwise it
    /// picks the nearest enemy within 90 degrees of the player's forward direction. With no such
    /// enemy, it falls back to the player's own transform.
    /// </summary>
    Transform GetCameraLookTarget()
    {
        // Starts at the largest int value so the first enemy in front always replaces it.
        float distance = 2147483647;
        Enemy enemy = null;
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
			if (Instance.LevelEnemys[i].roleBaseType == RoleBaseType.Boss)
			{
				enemy = Instance.LevelEnemys[i];
				break;
			}

            float CheckDistance = Vector3.Distance(Player.Instance.curTransform.position, Instance.LevelEnemys[i].curTransform.position);
			if (Mathf.Abs(CheckDistance) < distance && Vector3.Angle(Player.Instance.curTransform.forward, Instance.LevelEnemys[i].curTransform.position - Player.Instance.curTransform.position) < 90)
			{
				enemy = Instance.LevelEnemys[i];
				distance = CheckDistance;
			}
        }
        return enemy == null ? Player.Instance.curTransform : enemy.curTransform;
    }
    /// <summary>
    /// Counts one star per satisfied entry in levelStarsInfors. Unlike Update, nothing here fails
    /// the level: NoDead and PetNoDead become "no revives used" and "no pet revives used", and
    /// TimeLimit passes when time is within the limit.
    /// </summary>
    void GetLevelStars()
    {
        StarsAchieves = 0;
        for (int i = 0; i < levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            switch (levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:
                    // CheckEnemyTypeKill also decrements GoalAchieves here. This happens after the
                    // win, and Update recomputes that counter on every frame it runs.
                    if (CheckEnemyTypeKill(levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]))
                    {
                        StarsAchieves++;
                    }
                    break;
                case ChapterGoalType.EnemyMutiple:
                    if (CheckEnemyTypeKill(levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]))
                    {
                        StarsAchieves++;
                    }
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    if (curKillEnemyWaveNum >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.HpHave:
                    Player curPlayer = (CurIsUsePet?SceneManager.Instance.nowPlayer:Player.Instance);
                    if (curPlayer.curHp / curPlayer.HpBase >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.NoDead:
                    if (curReviveNum <= 0)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.Revive:
                    if (curReviveNum < levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.TimeLimit:
                    if (curLevelUsedTm <= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.Combo:
                    if (curPlayerMaxComboNum >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.Rechive:
                    if (IsRechiveGoal)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    if (curLevelEnemyKillCnt >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.PetNoDead:
                    if (curPetReviveCnt <= 0)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.HaveUseFatalSkill:
                    if (curLevelUseFatalSkillCnt >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].fatalSkillUseCnt)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.DodgeAttackCnt:
                    if (curLevelDodgeAttackCnt >= levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].DodgeAttackCnt)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.HaveUsePetAttack:
                    if (HaveUsePetAttack)
                        StarsAchieves++;
                    break;
                case ChapterGoalType.UsePetToGoal:
                    if (CurIsUsePet)
                        StarsAchieves++;
                    break;
            }
        }
    }




    /// <summary>
    /// Raises the running combo, the level's best combo and the saved all-time best, then restarts
    /// the combo window that Update counts down.
    /// </summary>
    public void SetAddCombo()
    {
        curPlayerCombo ++;
        if (curPlayerMaxComboNum < curPlayerCombo)
            curPlayerMaxComboNum = curPlayerCombo;
        if ((int)DataManager.Instance.maxCombo < curPlayerCombo)
            DataManager.Instance.maxCombo = curPlayerCombo;

        curPlayerComoIntervalTm = PlayerComoIntervalTm;
        Combo.self.SetConboNum(curPlayerCombo);
    }
    /// <summary>
    /// Returns true only when every entry in enemyGoal has at least enemyMount kills of its type,
    /// so an empty enemyGoal array yields true. On true it also decrements GoalAchieves, which is
    /// how the BossMutiple and EnemyMutiple goals are counted in Update.
    /// </summary>
    public bool CheckEnemyTypeKill(LevelGoal levelGoals)
    {      
        isKillEnemyTypesAll = true;
        for (int i = 0; i < levelGoals.enemyGoal.Length; i++)
        {
            if (!CurKillEnemyTypes.ContainsKey(levelGoals.enemyGoal[i].enmeyType) || CurKillEnemyTypes[levelGoals.enemyGoal[i].enmeyType] < levelGoals.enemyGoal[i].enemyMount)
                isKillEnemyTypesAll = false;
        }
        if (isKillEnemyTypesAll)
            GoalAchieves--;
        return isKillEnemyTypesAll;
    }
    /// <summary>
    /// Records one kill: bumps the per-type count, creating it at 1, and the level's total kill
    /// count.
    /// </summary>
    public void SetEnemyComboNum(EnemyType enemyType)
    {
        if (!CurKillEnemyTypes.ContainsKey(enemyType))
            CurKillEnemyTypes.Add(enemyType, 1);
        else
            CurKillEnemyTypes[enemyType]++;
        curLevelEnemyKillCnt += 1;
    }

    /// <summary>
    /// Ignores duplicates so the boss and normal counters always match the list's contents. Each
    /// enemy's roleBaseType must stay the same between add and remove for the counts to balance.
    /// </summary>
    public void AddEnemyInList(Enemy enemy)
    {
        if (LevelEnemys.Contains(enemy))
            return;
        if (enemy.roleBaseType == RoleBaseType.Boss)
        {
            curAttackBossEnemyNum++;
        }
        else
        {
            curAttackNormalEnemyNum++;
        }

        LevelEnemys.Add(enemy);
    }
    public void RemoveEnemyInList(Enemy enemy)
    {
        if (!LevelEnemys.Contains(enemy))
            return;
        if (enemy.roleBaseType == RoleBaseType.Boss)
        {
            curAttackBossEnemyNum--;
        }
        else
        {
            curAttackNormalEnemyNum--;
        }

        LevelEnemys.Remove(enemy);
    }
    /// <summary>
    /// Returns the first enemy of the type, in the list's current z-sorted order, that reports it
    /// can be commanded. Returns null if none does, even if enemies of that type exist.
    /// </summary>
    public Enemy FindEnemyWithType(EnemyType enemyType)
    {
        Enemy enemy = null;
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (LevelEnemys[i].enemyType == enemyType)
            {
                if (LevelEnemys[i].GetIsCanBeCommand())
                {
                    enemy = LevelEnemys[i];
                    break;
                }
                continue;
            }
        }
        return enemy;
    }
    public void NoticeEnemy(bool isDead)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetProvokeWhenDead(isDead);
        }
    }
    public void NoticeEnemyBite(bool isBite)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetAwayWhenBite(isBite);
        }
    }
    public void SetEnemyIgnoreCd(bool isIgnore)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
            LevelEnemys[i].SetIgnoreCd(isIgnore);
    }
    public void SetEnemyFear()
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
            LevelEnemys[i].SetEnemyFear();
    }
    public void SetEnemyProvocative()
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
            LevelEnemys[i].SetEnemyProvocative();
    }
    public void SetEnemyBlock(bool isBlock)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
            LevelEnemys[i].SetBlock(isBlock);
    }

    /// <summary>
    /// Sorts by z, then checks the disjoint pairs (0,1), (2,3) and so on, so neighbours like (1,2)
    /// are never compared. When both enemies of a pair allow correction and their z positions
    /// differ by less than 0.4, the lower-z one is switched to the Back state for 0.3 s. For
    /// example, z values of 1.0 and 1.3 push back the first enemy, while 1.0 and 1.5 leave both
    /// alone.
    /// </summary>
    public void AvoidEnemyOverlap()
    {
        if (LevelEnemys.Count > 0)
        {
            LevelEnemys.Sort(SortEnemyCmp);

            for (int i = 0; i < LevelEnemys.Count; i += 2)
            {
                if (i + 1 < LevelEnemys.Count)
                {
                    if(LevelEnemys[i].GetIsCanBeCorrect() && LevelEnemys[i + 1].GetIsCanBeCorrect())
                    if (Mathf.Abs(LevelEnemys[i].curTransform.position.z - LevelEnemys[i + 1].curTransform.position.z) < 0.4f)
                    {
                        LevelEnemys[i].backTime = 0.3f;
                        LevelEnemys[i].ChangeStateOut(Enemy.StateType.Back);
                    }
                }
            }
        }
    }

    public static void SavePlayerData(string data)
    {
    }

    /// <summary>
    /// Clears the ground boards and the sort flag so SortBoards runs again for the new scene.
    /// Unlike loadGameLevel, this keeps the registered block colliders.
    /// </summary>
    public void LoadGameLevelByName(string levelName)
    {
        groundBoards.Clear();
        isSort = false;
        StartCoroutine(goIntoLevelByName(levelName));
    }
    IEnumerator goIntoLevelByName(string chapterName)
    {
        yield return StartCoroutine(loadChapterScene(chapterName));
    }
    /// <summary>
    /// Resolves the chapter scene name from levelInfors by id. It also clears block colliders
    /// before loading.
    /// </summary>
    public void loadGameLevel(int levelid)
    {
        groundBoards.Clear();
        isSort = false;
        blockColliders.Clear();
        StartCoroutine(goIntoLevel(levelid));
    }
    IEnumerator goIntoLevel(int levelid)
    {
        string chapterName = levelInfors[levelid].chapterName;
        yield return StartCoroutine(loadChapterScene(chapterName));
    }

    /// <summary>
    /// Order matters: the loading panel opens first because its component drives the scene load.
    /// InitData clears the previous level's counters before the load starts, and GameRun is set
    /// only after the loading coroutine completes, followed by SceneManager.GameStart if a scene
    /// manager exists.
    /// </summary>
    IEnumerator loadChapterScene(string levelstr)
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        GC.Collect();
        InitData();
        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene(levelstr));
        yield return LoadCoroutine;
        GameManager.Instance.gamestate = GameState.GameRun;

        if (SceneManager.Instance != null)
        {
            SceneManager.Instance.GameStart();
        }

    }

    /// <summary>
    /// Iterates over a copy so the loop is not disturbed if receiving the attack changes
    /// LevelEnemys. Only non-boss enemies are hit, with 100001 damage of type RotHurt.
    /// </summary>
    public void BossKillAllEnemy()
    {
        List<Enemy> Enemys = new List<Enemy>(LevelEnemys);
        for (int i = 0; i < Enemys.Count; i++)
        {
            if (Enemys[i].roleBaseType != RoleBaseType.Boss)
            {
                AttackParam param = new AttackParam();
                param.damage = 100001f;
                param.hurtType = HurtType.RotHurt;
                Enemys[i].ReceiveAttack(param);
            }
        }
        Enemys.Clear();
    }

    public void RegisterTodb(DynamicBuilding buildingForBoss)
    {
        if (!db.Contains(buildingForBoss))
            db.Add(buildingForBoss);
    }
    /// <summary>
    /// Destroys every registered building and empties the list, so a later call does nothing until
    /// buildings register again.
    /// </summary>
    public void DestoryBuilding()
    {
        for (int i = 0; i < db.Count; i++)
        {
            db[i].DestoryBuilding();
        }
        db.Clear();
    }

    /// <summary>
    /// Marks the player as arrived and points every live enemy at the player.
    /// </summary>
    public void LookAllEnemy()
    {
        if (!isPlayerCome)
            isPlayerCome = true;
        if (LevelEnemys.Count > 0)
        {        
            for (int i = 0; i < LevelEnemys.Count; i++)
            {
                LevelEnemys[i].SetTarget(Player.Instance);
            }
        }
    }

    public void SetCameraSpeedAdd()
    {
    }

    public void AddToBoards(GroundBoard board)
    {
        if (groundBoards.Contains(board))
            return;
        groundBoards.Add(board);
    }
    /// <summary>
    /// Runs once per load because of isSort. It sorts boards by ascending z and sets each board's
    /// index to its position, so the nearest-z board gets index 0.
    /// </summary>
    public void SortBoards()
    {
        if (isSort)
            return;
        isSort = true;
		groundBoards.Sort(SortBoardCmp);

        for (int i = 0; i < groundBoards.Count; i++)
        {
            groundBoards[i].index = i;
        }
    }
    /// <summary>
    /// Builds three lanes around x, spaced by layerDistance. For x = 5 and 0.2, the lanes are 5,
    /// 4.8 and 5.2, in the order centre, left, right.
    /// </summary>
    public void InitLayerX(float x)
    {
        layerXs[0] = x;
        layerXs[1] = x - layerDistance;
        layerXs[2] = x + layerDistance;
    }
    public void AddToColliders(BlockCollider blockCollider)
    {
        if (blockColliders.Contains(blockCollider))
            return;
        blockColliders.Add(blockCollider);
    }
    public void RemoveCollider(BlockCollider blockCollider)
    {
        if (!blockColliders.Contains(blockCollider))
            return;
        blockColliders.Remove(blockCollider);
    }

    /// <summary>
    /// Pushes one block state to every registered block collider. SetEnemyBlock does the same for
    /// enemies.
    /// </summary>
    public void SetBlock(bool isBlock)
    {
        for (int i = 0; i < blockColliders.Count; i++)
        {
            blockColliders[i].SetBlock(isBlock);
        }
    }

    public void AddTentacleSpawnPos(TentacleSpawnPos spawnPos)
    {
        tentacleSpawnPos[spawnPos.index] = spawnPos;
    }

    public void SetStopAnimator(bool isStop)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].SetInterrupt(MAX_TM, isStop);
        }
    }
    /// <summary>
    /// Skips the boss of the player's current QTE so its visibility is left as it is.
    /// </summary>
    public void SetEnemysVisible(bool isShow)
    {
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (LevelEnemys[i] != Player.Instance.CurQTEs.CurQTEBoss)
                LevelEnemys[i].SetBody(isShow);
        }
    }
    /// <summary>
    /// True when no enemy in the list has HP above 0, which includes an empty list.
    /// </summary>
    public bool GetThelevelLastSpecialEnemy()
    {
        bool isResult = true;
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if (LevelEnemys[i].curHp > 0)
            {
                isResult = false;
                break;
            }
        }
        return isResult;
    }

    /// <summary>
    /// True if the selected chapter has any goal of type Rechive. SetGameWin uses this to skip its
    /// 3-second wait.
    /// </summary>
    bool GetGoalHaveRechive()
    {
        bool isResult = false;
        for (int i=0; i<levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            if (levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType == ChapterGoalType.Rechive)
            {
                isResult = true;
                break;
            }
        }
        return isResult;
    }

    /// <summary>
    /// Chooses the panel to open after death. If the current role is below the level limit
    /// configured for its level, the upgrade panel opens. Otherwise the weapon panel opens, turning
    /// on the selection camera, if any weapon is unowned or below level 10. Failing that, the skill
    /// panel opens if either of the first two skills is below its limit. If none of these apply,
    /// the upgrade panel opens.
    /// </summary>
    public void DeadPanelOpen()
    {
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
        }
        else if (IsWeaponSelect())
        {
            SelectManager.self.cameraTf.gameObject.SetActive(true);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
        }
        else if (IsSkillSelect())
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSkill);
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
        }
    }

    /// <summary>
    /// True if any pet is unowned or below level 20.
    /// </summary>
    bool IsPetSelect()
    {
        for (int i = 0; i < DataManager.Instance._savePets.Length; i++)
        {
            if (!DataManager.Instance._savePets[i].isHave || DataManager.Instance._savePets[i].petLevel < 20)
                return true;    
        }
        return false;
    }
    bool IsWeaponSelect()
    {
        for (int i = 0; i < DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length; i++)
        {
            if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[i].isHave || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[i].weaponLevel < 10)
                return true;
        }
        return false;
    }
    /// <summary>
    /// True if any hallow is unowned or below the level limit in entry 1 of its config.
    /// </summary>
    bool IsHolySelect()
    {
        for (int i = 0; i < DataManager.Instance._saveHallows.Length; i++)
        {
            if (!DataManager.Instance._saveHallows[i].isHave || DataManager.Instance._saveHallows[i].hallowLevel < ConfigData.Instance().hallowConfigData[i][1].levelLimit)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Checks only skill slots 0 and 1, comparing each against entry 1 of its skill damage config.
    /// </summary>
    bool IsSkillSelect()
    {
        for (int i = 0; i < 2; i++)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveSkills[i].skillLevel < ConfigData.Instance()
                .skillDamageConfigData[DataManager.Instance.GetSkillDamageId(DataManager.Instance.curPlayerI, i)][1].levelLimit)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the highest index of an owned pet. With no pets owned it also returns 0, which looks
    /// the same as owning only pet 0.
    /// </summary>
    public int SelectLastPet()
    {
        for (int i = DataManager.Instance._savePets.Length - 1; i >= 0; i--)
        {         
            if (DataManager.Instance._savePets[i].isHave)
            {
                return i;
            }
        }
        return 0;
    }
}
