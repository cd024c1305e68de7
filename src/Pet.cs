/*
 * Drives the active pet: it follows the player's pet anchor, stays within 2.5 z units of the
 * player, hunts and attacks enemies, cycles idle poses and runs the special move. Each Update
 * refreshes animation info, then runs Move, CheckPossState, FlyToEnemy and CheckUpdateAnimation in
 * turn. These share stateType, IsSearchForEnemy and isSkillStart to decide which one controls
 * position. SetSkillStart freezes the player and level animators and grows the pet while idle. At
 * goalScale the Skill clip plays, and its end calls SetSkillEnd, which restores everything and
 * drops into a pose.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
	public PetType petType;
	private int petID; 
	private int petAiID;
	private int petLv;

	public float moveSpeed;//宠物移动速度
	
	//基础组件
	[System.NonSerialized]
	public Transform curTransform;
	private CharacterController moveControl;//宠物移动	
	public static Pet Instance; //宠物单例
	[HideInInspector]
	public Animator animator;       //当前模型动画  
	public AnimatorStateInfo animaInfo;//当前动画
	public PetStateType stateType;

	public Transform attack;//攻击

	private float SearchForEnemyDistance;  //寻找敌人的最大距离
	private float AttackEnemyDistance;  //飞到敌人攻击范围的最小距离
	[System.NonSerialized]
	public bool IsSearchForEnemy = false;//寻找敌人状态
	[Range(0, 1)] private float ShowStateRate;    //出现独特动作的概率
	
	private Vector3 targetPos;//相对位置
	private float ShowSatateI = 0;      //列表循环计数
	
	
	[System.NonSerialized]
	public Enemy CurAttackEnemy;//当前攻击的敌人
	
	[System.NonSerialized]public Transform TargetTF;//宠物跟随位置
	public Transform bodyTF;//宠物主体
		
	
	public bool isPropertyAdd;//是否增益（血量）
	[VisibilityWithBoolAttribute("isPropertyAdd", true)]
	public GameObject propertyAddEffect;//生命增益特效
	[VisibilityWithBoolAttribute("isPropertyAdd", true)]
	public int hpAdd;//增加的生命量
	
	//宠物必杀变大时
	public Vector3 goalScale;
	private Vector3 oriScale;
	public float scaleAddTm;
	/// <summary>
	/// Per-second scale change computed in Awake; growth reaches goalScale after scaleAddTm
	/// seconds.
	/// </summary>
	private Vector3 addScale = Vector3.zero;
	
	//宠物速度相关
	private float petSpeed;
	
	private bool isSkillStart;
	private float possIntervalTm;
	public float PossStateInterval = 5f;

	private void Awake()
	{
		curTransform = transform;
		Instance = this;
		moveControl = GetComponent<CharacterController>();
		animator = GetComponentInChildren<Animator>();
		// Needs Player.Instance to exist already; Update reads PetTF again whenever TargetTF is
		// null.
		TargetTF = Player.Instance.PetTF;//宠物跟随主角
		
		//必杀技变大时
		oriScale = animator.transform.localScale;
		// Example: original scale (1,1,1), goal (2,2,2) and scaleAddTm 0.5 give (2,2,2) per
		// second, so the goal is reached in half a second.
		addScale = (goalScale - oriScale)/scaleAddTm;
	}

	void OnEnable()
	{
		SetInit();
		curTransform.position = TargetTF.position;
		CurAttackEnemy = null;
		isSkillStart = false;
	}

	void Update()
	{
		animaInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (TargetTF == null)
		{
			TargetTF = Player.Instance.PetTF;
		}
		else
		{
			Move();
		}
		CheckPossState();
		FlyToEnemy();
		CheckUpdateAnimation();
	}

	void Move()
	{
		// Following pauses while chasing an enemy, while the special move grows the pet, and
		// during the Skill clip, so FlyToEnemy and the skill sequence own the position then.
		if (IsSearchForEnemy || isSkillStart||stateType==PetStateType.Skill)	//攻击时不跟随宠物
			return;


		CheckState();//检查动作

		{
			var disZ = TargetTF.position.z - curTransform.position.z;//离目标点的z距离比
			var disY = TargetTF.position.y - curTransform.position.y;
			// Speed grows with the y-z distance so the pet would cover the current gap in about
			// 0.4 s, with moveSpeed as the floor: a gap of 3 in z and 4 in y gives 5 / 0.4 = 12.5
			// units per second.
			petSpeed = (float) (Mathf.Sqrt(disZ * disZ + disY * disY) / 0.4); //目标和宠物的距离

			if (petSpeed < moveSpeed)
				petSpeed = moveSpeed;

			curTransform.position = Vector3.MoveTowards(curTransform.position,
				new Vector3(TargetTF.position.x, TargetTF.position.y, TargetTF.position.z),
				petSpeed * Time.deltaTime);

			if (TargetTF.position.z > TargetTF.position.z - 8f || TargetTF.position.z < TargetTF.position.z + 8f)
				curTransform.rotation = Quaternion.Slerp(curTransform.rotation, TargetTF.rotation, 5 * Time.deltaTime);
		}
	}
	
	void CheckState()
	{
		if (stateType == PetStateType.Skill)
			return;
		// MoveTowards lands exactly on the target once the step covers the gap, so this equality
		// holds on arrival.
		if (curTransform.position == TargetTF.position)	//播放动画
		{
			if (stateType != PetStateType.Idle&&stateType != PetStateType.Poss)
			{
				SetAnimation(PetStateType.Idle);
			}
		}
		else
		{
			if (stateType != PetStateType.Run)
			{
				SetAnimation(PetStateType.Run);
			}
		}
	}
	//寻找目标
	void SearchEnemy()
	{
		for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
		{
			if (Player.Instance.BeAttackEnemy(LevelManger.Instance.LevelEnemys[i], SearchForEnemyDistance, false))
			{
				CurAttackEnemy = LevelManger.Instance.LevelEnemys[i];
				IsSearchForEnemy = true;
				break;
			}
		}
		// The choice is dropped at once when the target is dead or the pet is more than 2.5 units
		// from the player along z.
		if (CurAttackEnemy == null || CurAttackEnemy.curHp <= 0 
		                           || Mathf.Abs(Player.Instance.curTransform.position.z - curTransform.position.z) > 2.5f)
		{
			IsSearchForEnemy = false;
		}
	}

	/// <summary>
	/// 飞到指定敌人位置，如果找不到敌人，继续搜寻
	/// </summary>
	void  FlyToEnemy()
	{
		if (isSkillStart || stateType == PetStateType.Skill)
			return;
		if (Mathf.Abs(Player.Instance.curTransform.position.z - curTransform.position.z) > 2.5f)
		{
			IsSearchForEnemy = false;
		}
		
		//查找是否在攻击范围
		if (IsSearchForEnemy && Player.Instance.BeAttackEnemy(CurAttackEnemy, SearchForEnemyDistance, false))
		{
			// Only the z gap is compared; until it falls within AttackEnemyDistance the pet runs
			// forward along its own facing.
			if (Mathf.Abs(CurAttackEnemy.curTransform.position.z - curTransform.position.z) <= AttackEnemyDistance)
			{
				AttackEnemy();
			}
			else
			{
				if (stateType != PetStateType.Run)
				{
					SetAnimation(PetStateType.Run);
				}
				
				curTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			}
		}
		else
		{
			// Whenever the chase is not valid the target is cleared and a new search runs in the
			// same frame.
			CurAttackEnemy = null;
			IsSearchForEnemy = false;
			SearchEnemy();
		}
	}
	
	void AttackEnemy()
	{
		if (stateType != PetStateType.Attack)
		{
			SetAnimation(PetStateType.Attack);
		}
	}
	/// <summary>
	/// 播放宠物动画段
	/// </summary>
	/// <param name="anima"></param>
	public void PlayAnimation(string anima)
	{
		// Layer -1 with normalized time 0 restarts the named state from its beginning even when it
		// is already playing.
		animator.Play(anima, -1, 0f);
	}

	void SetInit()
	{
		petID = DataManager.Instance.curPetI;
		petLv = (int)DataManager.Instance._savePets[petID].petLevel;
		petAiID = (int)petType;
	}

	/// <summary>
	/// 设置宠物动作
	/// </summary>
	public void SetAnimation(PetStateType type)
	{
		// stateType is recorded before playback; a type with no case keeps an empty name, so only
		// the state changes.
		stateType = type;
		string anim = string.Empty;
		switch (type)
		{
			case PetStateType.ComeIn:
				anim = "ComeIn";
				break;
			case PetStateType.Idle:
				anim = "Idle";
				possIntervalTm = Time.time;		//随机Poss
				break;
			case PetStateType.Run:
				anim = "Run";
				break;
			case PetStateType.Jump:
				anim = "Jump";
				break;
			case PetStateType.Down:
				anim = "Down";
				break;
			case PetStateType.Attack:
				anim = "Attack";
				break;
			case PetStateType.Show:
				anim = "Show";
				break;
			case PetStateType.Poss:
				anim = "Poss";
				break;
			case PetStateType.Skill:
				anim = "Skill"; //必杀
				break;
		}
		if (string.IsNullOrEmpty(anim) == false)
			PlayAnimation(anim);
	}
	
	void  CheckUpdateAnimation()
	{
		animaInfo = animator.GetCurrentAnimatorStateInfo(0);
		switch (stateType)
		{
			case PetStateType.Skill:
				if (animaInfo.IsName("Skill") && animaInfo.normalizedTime >= 1)
				{
					SetSkillEnd();
				}
				break;
			case PetStateType.Idle:
				if (isSkillStart)
				{
					// Growth happens only while Idle during the skill start, and only the z
					// component is checked against the goal.
					animator.transform.localScale += addScale*Time.deltaTime;
					if (animator.transform.localScale.z >= goalScale.z)
					{
						SetAnimation(PetStateType.Skill);
						isSkillStart = false;
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// 必杀技开始，设置轨道等
	/// </summary>
	public void SetSkillStart()
	{
		Player.Instance.isInvincible = true;
		Player.Instance.SetMove(false);
		LevelManger.Instance.SetStopAnimator(true);
		isSkillStart = true;
		SetAnimation(PetStateType.Idle);
		Player.Instance.SetPetSkill();
		
		//重置宠物状态
		curTransform.position = new Vector3(Player.Instance.curTransform.position.x+1f, 
												Player.Instance.curTransform.position.y, 
												Player.Instance.curTransform.position.z);
		curTransform.eulerAngles = Vector3.zero;
	}
	/// <summary>
	/// 必杀技结束，还原轨道和动作等
	/// </summary>
	public void SetSkillEnd()
	{
		Player.Instance.isInvincible = false;
		Player.Instance.SetMove(true);
		LevelManger.Instance.SetStopAnimator(false);
		animator.transform.localScale = oriScale;
		// Ending in Poss lets CheckPossState return the pet to Idle after the pose, after which
		// Move resumes following.
		SetAnimation(PetStateType.Poss);
	}
	/// <summary>
	/// 在锁屏时检查面板是否在边界内
	/// </summary>
	void CheckLockScene()
	{
		if (CameraManager.Instance.followType == CameraFollowType.LockScreen)
		{
			float _minZ = CameraManager.Instance.LimitminZ.position.z;
			float _maxZ = CameraManager.Instance.LimitmaxZ.position.z;
			if (transform.position.z < _minZ)
				transform.position = new Vector3(transform.position.x, transform.position.y, _minZ);
			else if (transform.position.z > _maxZ)
				transform.position = new Vector3(transform.position.x, transform.position.y, _maxZ);
		}
		if (LevelManger.Instance.doorTFs==null || LevelManger.Instance.doorTFs.Length<2)
			return;
		// Active doors keep the pet at least 1 unit inside them: above door 0 for the low bound,
		// below door 1 for the high bound.
		if (LevelManger.Instance.doorTFs[0] != null && LevelManger.Instance.doorTFs[0].gameObject.activeSelf)
		{
			if (LevelManger.Instance.doorTFs[0].position.z + 1f > transform.position.z)
				transform.position = new Vector3(transform.position.x, transform.position.y,
					LevelManger.Instance.doorTFs[0].position.z + 1f);
		}

		if (LevelManger.Instance.doorTFs[1] != null && LevelManger.Instance.doorTFs[1].gameObject.activeSelf)
		{
			if (LevelManger.Instance.doorTFs[1].position.z - 1f < transform.position.z)
				transform.position = new Vector3(transform.position.x, transform.position.y,
					LevelManger.Instance.doorTFs[1].position.z - 1f);
		}
	}
	
	public void SetBodyTFShow(bool isShow)
	{
		bodyTF.gameObject.SetActive(isShow);
	}
	/// <summary>
	/// 随机Poss动画播放
	/// </summary>
	void CheckPossState()
	{
		if (stateType == PetStateType.Idle)
		{
			// Example: entering Idle at time 20 with the default interval of 5 plays Poss at 25
			// unless a special move is starting.
			if ((Time.time - possIntervalTm >= PossStateInterval) && !isSkillStart)
			{
				SetAnimation(PetStateType.Poss);
			}
		}
		else if (stateType == PetStateType.Poss)
		{
			if (animaInfo.IsName("Poss") && animaInfo.normalizedTime >= 1)
			{
				SetAnimation(PetStateType.Idle);
			}
		}
	}
}
