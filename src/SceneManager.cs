/*
 * Shows the level building that matches the chosen chapter (or the test levelId) and records that
 * building's birth point, cutscene objects and door transforms. It then spawns the player role or
 * pet at that birth point. OnEnable runs SetSceneBuildings, which must set playerBitthPoint before
 * InitPlayer or InstatiateRole can place anything, and it starts the intro cutscene at once if the
 * game is already running. During play, ChangePlayerOrPet swaps Player.Instance between the human
 * role and a pet and keeps the inactive one in nowPlayer or nowPet so it can be reused.
 * ChangePlayer replaces the role outright with an appointed character.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{

  [System.Serializable]
  public class LinkScene
  {
    public Transform startPoint;
    public Transform endPoint;
    public Transform scene;
  }
  public LinkScene[] NowLinkScenes;
  Transform[] DoorTFs;

  [System.NonSerialized]
  public GameObject cinemaMgr;
  [System.NonSerialized]
  public GameObject cinemaMgrInGame;

  /// <summary>
  /// One entry per level: the building to show, plus the birth point, cutscene objects and doors
  /// that are copied into this manager when its levelId matches.
  /// </summary>
  [System.Serializable]
  public class SceneBuilding
  {
    public int levelId;
    public GameObject building;
    public Transform BitthPoint;
    public GameObject cinemaMgr;
    public GameObject cinemaMgrInGame;
    public Transform[] DoorTFs;
  }
  public SceneBuilding[] sceneBuildings;
  /// <summary>
  /// Assigned in Awake, so it stays null until this component has woken.
  /// </summary>
  public static SceneManager Instance;

  [System.NonSerialized]
  public Transform playerBitthPoint;
  public int OriOuBuLevel = 1; // 内部起始关卡

  [System.NonSerialized]
  public Player nowPlayer;
  Player nowPet;
  /// <summary>
  /// True while the human role is in control; ChangePlayerOrPet flips it and SetSceneBuildings
  /// resets it to true.
  /// </summary>
  bool CurIsUsePlayer = true;

  public bool isTest; // 测试用的
  [VisibilityWithBool("isTest", true)]
  public int levelId; // 第几个检
  /// <summary>
  /// Guards GameStart so cinemaMgr is activated once per enable; OnEnable clears it.
  /// </summary>
  bool isStartGame = false;
  public bool isShiYongX; // 试用角色 暂停
  [System.NonSerialized]
  public bool isMustRecoverToPet; // 第五关切换角色用 qte时狼必须回到 宠物状态
  Player tempPlayer;

  void Awake()
  {
    Instance = this;
  }


  void Start()
  {

  }

  void OnEnable()
  {
    isStartGame = false;
    SetSceneBuildings();
  }

  /// <summary>
  /// A negative selectChapterI always spawns role 0. Otherwise the chapter's IsRacingMode flag
  /// chooses between spawning a role and driving the vehicle in. Both paths then pass the birth
  /// point's x to InitLayerX, so playerBitthPoint must already be set.
  /// </summary>
  public void InitPlayer()
  {
    if (DataManager.Instance.selectChapterI < 0)
    {
      DataManager.Instance.curPlayerI = 0;
      Instance.InstatiateRole(DataManager.Instance.curPlayerI);
    }
    else
    {
      if (!LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].IsRacingMode)
      {
        // 普通玩家
        Instance.InstatiateRole(DataManager.Instance.curPlayerI);
      }
      else
      {
        // 飞车玩家
        Vehicle.Instance.SetAnimation(VehicleStateType.ComeIn);
      }
    }

    LevelManger.Instance.InitLayerX(playerBitthPoint.position.x);
  }
  /// <summary>
  /// Activates only the buildings whose levelId matches the test levelId or, outside test mode,
  /// selectChapterI, and hides the rest. If several entries match, the last one's birth point,
  /// cutscenes and doors are kept. If none match, those fields keep their previous values.
  /// </summary>
  void SetSceneBuildings()
  {
    nowPlayer = null;
    nowPet = null;
    CurIsUsePlayer = true;
    if (isTest)
    {
      for (int i = 0; i < sceneBuildings.Length; i++)
      {

        if (sceneBuildings[i].levelId == levelId)
        {
          sceneBuildings[i].building.SetActive(true);
          playerBitthPoint = sceneBuildings[i].BitthPoint;
          cinemaMgr = sceneBuildings[i].cinemaMgr;
          cinemaMgrInGame = sceneBuildings[i].cinemaMgrInGame;
          DoorTFs = sceneBuildings[i].DoorTFs;
        }
        else
        {
          sceneBuildings[i].building.SetActive(false);
        }
      }
    }
    else
    {

      for (int i = 0; i < sceneBuildings.Length; i++)
      {
        if (sceneBuildings[i].levelId == DataManager.Instance.selectChapterI)
        {
          sceneBuildings[i].building.SetActive(true);
          playerBitthPoint = sceneBuildings[i].BitthPoint;
          cinemaMgr = sceneBuildings[i].cinemaMgr;
          cinemaMgrInGame = sceneBuildings[i].cinemaMgrInGame;
          DoorTFs = sceneBuildings[i].DoorTFs;
        }
        else
        {
          sceneBuildings[i].building.SetActive(false);
        }
      }
      // Doors are handed to LevelManger only outside test mode.
      LevelManger.Instance.doorTFs = DoorTFs;
    }
    if (GameManager.Instance.gamestate == GameState.GameRun)
    {
      GameStart();
    }


  }
  /// <summary>
  /// Activates cinemaMgr only when the matched building supplied one and it has not been started
  /// since the last enable.
  /// </summary>
  public void GameStart()
  {
    if (cinemaMgr != null && !isStartGame)
    {
      isStartGame = true;
      cinemaMgr.SetActive(true);
    }
  }

  /// <summary>
  /// With no chapter (a negative index), the role and its follow pet both spawn at the birth point.
  /// In a chapter whose bePlayerOnPet is set, roleId is ignored and the current pet prefab spawns
  /// one unit back along z instead.
  /// </summary>
  public void InstatiateRole(int roleId)
  {
    if (DataManager.Instance.selectChapterI < 0)
    {
      Instantiate(PlayerManager.Instance.rolePrefabs[roleId], playerBitthPoint.position, playerBitthPoint.rotation);
      InstatiatePet();
    }
    else
    {
      if (!LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet)
      {
        // 玩家为主
        Instantiate(PlayerManager.Instance.rolePrefabs[roleId], playerBitthPoint.position, playerBitthPoint.rotation);
      }
      else
      {
        //宠物为主
        Instantiate(PlayerManager.Instance.petPrefabs[DataManager.Instance.curPetI], playerBitthPoint.position - new Vector3(0, 0, 1), playerBitthPoint.rotation);
      }
    }
  }
  public void InstatiatePet()
  {
    // Spawns nothing when no follow pet matches curPetI or a Pet instance already exists.
    if (getFollowPet() != null && Pet.Instance == null)
    {
      Instantiate(getFollowPet(), playerBitthPoint.position, playerBitthPoint.rotation);
    }
  }
  /// <summary>
  /// Linear search of FollowPets for the first entry whose petId equals curPetI; returns null if
  /// there is no match.
  /// </summary>
  GameObject getFollowPet()
  {
    for (int i = 0; i < PlayerManager.Instance.FollowPets.Length; i++)
    {
      if (PlayerManager.Instance.FollowPets[i].petId == DataManager.Instance.curPetI)
      {
        return PlayerManager.Instance.FollowPets[i].followPet;
      }
    }
    return null;
  }
  /// <summary>
  /// Returns false and changes nothing if the pet is dead or the current player refuses the change.
  /// Otherwise it toggles control: the outgoing character is deactivated and kept, and the incoming
  /// one becomes Player.Instance.
  /// </summary>
  public bool ChangePlayerOrPet()
  {
    if (LevelManger.Instance.isPetDead) return false;
    if (!Player.Instance.isCanChangePlayer()) return false;

    if (CurIsUsePlayer)
    {
      CurIsUsePlayer = false;
      LevelManger.Instance.CurIsUsePet = true;
      nowPlayer = Player.Instance;
      // 切换前身上的状态停止 bind不能切
      if (nowPlayer.curSpecialType == SpecialType.Bind)
      {
        // A Bind special attack is ended through its Gijiela before the switch.
        nowPlayer.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
      }
      nowPlayer.HideTimeReduce();
      nowPlayer.InitSpecialAttack();
      // The stored pet is reused only if its petType equals the selected pet index; otherwise a
      // new pet is spawned at the player's position.
      if (nowPet != null && (int)nowPet.petType == DataManager.Instance.curPetI)
      {
        Player.Instance = nowPet;
      }
      else
      {
        GameObject tempPetObj = Instantiate(PlayerManager.Instance.petPrefabs[DataManager.Instance.curPetI], nowPlayer.curTransform.position, nowPlayer.curTransform.rotation) as GameObject;
        Player.Instance = tempPetObj.gameObject.GetComponent<Player>();
      }
      LevelManger.Instance.NoticeEnemy(false);
      // The pet is snapped to the first layer x while keeping the player's y and z.
      Player.Instance.curTransform.position = new Vector3(LevelManger.Instance.layerXs[0], nowPlayer.curTransform.position.y, nowPlayer.curTransform.position.z);
      nowPlayer.gameObject.SetActive(false);
      nowPlayer.ChangeAllEffect();
      Player.Instance.curTransform.gameObject.SetActive(true);
      Player.Instance.ChangeRotation(nowPlayer.isLookRight);
      if (!LevelManger.Instance.HaveUsePetAttack) { LevelManger.Instance.HaveUsePetAttack = true; }
      if (Pet.Instance)
        Pet.Instance.SetBodyTFShow(false);

      // 切换成宠物，播放宠物的背景音乐
      if (SoundManager.self.petComeAudioClip != null && SoundManager.self.petComeAudioClip.Length > 0 && SoundManager.self.petComeAudioClip[DataManager.Instance.curPetI] != null)
      {
        SoundManager.self.SetPlayBgAC(SoundManager.self.petComeAudioClip[DataManager.Instance.curPetI]);
      }

      // The incoming character inherits the outgoing one's moving-platform parent, or is
      // unparented when there is none.
      if (nowPlayer.isOnMovePlane)
      {
        Player.Instance.movePlaneTF = nowPlayer.movePlaneTF;
        Player.Instance.curTransform.SetParent(nowPlayer.movePlaneTF);
        Player.Instance.isOnMovePlane = true;
      }
      else
      {
        Player.Instance.movePlaneTF = null;
        Player.Instance.isOnMovePlane = false;
        Player.Instance.curTransform.SetParent(null);
      }
    }
    else
    {
      CurIsUsePlayer = true;
      LevelManger.Instance.CurIsUsePet = false;
      // Back to the human role: the pet is stored in nowPet for reuse, and the role takes the
      // pet's exact position with no layer snap.
      nowPet = Player.Instance;
      Player.Instance = nowPlayer;
      Player.Instance.curTransform.position = nowPet.curTransform.position;
      nowPet.gameObject.SetActive(false);
      nowPet.ChangeAllEffect();
      Player.Instance.curTransform.gameObject.SetActive(true);
      Player.Instance.ChangeRotation(nowPet.isLookRight);
      Player.Instance.SetWolfToNormal();
      if (Pet.Instance)
        Pet.Instance.SetBodyTFShow(true);
      if (!Player.Instance.isSwordShow) Player.Instance.SetShowSword(true);
      SoundManager.self.PlayBgAudioClip();
      // Same moving-platform handover as the pet direction, in reverse.
      if (nowPet.isOnMovePlane)
      {
        Player.Instance.movePlaneTF = nowPet.movePlaneTF;
        Player.Instance.curTransform.SetParent(nowPet.movePlaneTF);
        Player.Instance.isOnMovePlane = true;
      }
      else
      {
        Player.Instance.movePlaneTF = null;
        Player.Instance.isOnMovePlane = false;
        Player.Instance.curTransform.SetParent(null);
      }
    }
    // Runs for both directions: re-enables movement, resets special attacks, restores animator
    // speed to 1 and clears the ground board.
    Player.Instance.SetMove(true);
    Player.Instance.InitSpecialAttack();
    Player.Instance.animator.speed = 1;
    LevelManger.Instance.LookAllEnemy();
    Player.Instance.curGroundBoard = null;
    LevelManger.Instance.SetEnemyBlock(false);
    return true;
  }
  public void setFatalSkill()
  {

  }
  // 开启 QTE 处理
  public void SetQte()
  {
    // Acts only while the pet is in control: it sets the flag asking for a return to pet form and
    // calls SetChangePlayer(false) on the game panel.
    if (LevelManger.Instance.CurIsUsePet)
    {
      isMustRecoverToPet = true; // 要切换回宠物状态
      Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
    }

  }
  public void SceneLinkScene()
  {
  }
  /// <summary>
  /// Replaces the current character with role i. The level and weapon values are stored in
  /// LevelManger as the appointed role's properties, and i becomes the current player index.
  /// </summary>
  public void ChangePlayer(int i, int level, int weaponI, int weaponStageI, int weaponlv)
  {
    if (LevelManger.Instance.CurIsUsePet)
    {
      Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
    }
    // The old instance is kept only long enough to copy its position and facing, then destroyed.
    tempPlayer = Player.Instance;
    LevelManger.Instance.isUseAppointRole = true;
    AppointRoleProperty newProper = new AppointRoleProperty();
    newProper.RoleID = i;
    newProper.level = level;
    newProper.weaponID = weaponI;
    newProper.weaponStageI = weaponStageI;
    newProper.weaponLv = weaponlv;
    newProper.roleStageI = 0;
    LevelManger.Instance.AppointRolePropertys = newProper;
    DataManager.Instance.curPlayerI = i;
    GameObject tempObj = Instantiate(PlayerManager.Instance.rolePrefabs[i], tempPlayer.curTransform.position, tempPlayer.curTransform.rotation) as GameObject;
    Player.Instance = tempObj.gameObject.GetComponent<Player>();
    Player.Instance.curTransform.position = tempPlayer.curTransform.position;
    Player.Instance.ChangeRotation(tempPlayer.isLookRight);
    Destroy(tempPlayer.gameObject);
    LevelManger.Instance.LookAllEnemy();
    Player.Instance.curGroundBoard = null;
  }

  /// <summary>
  /// Returns false when isBuyQuanJueSeLiBao is set, or when playerI is owned and already current.
  /// Otherwise it returns true only if that saved player's isUse is false; for example, an unowned,
  /// unused playerI gives true.
  /// </summary>
  public bool GetIsCanTemUse(int playerI)
  {
    if (DataManager.Instance.isBuyQuanJueSeLiBao == true)
    {
      return false;
    }
    else if (DataManager.Instance._savePlayers[playerI].isHave && DataManager.Instance.curPlayerI == playerI)
    {
      return false;
    }
    return !DataManager.Instance._savePlayers[playerI].isUse;
  }
}
