/*
 * Moves a side-view camera rig that follows the player along z and y with a dead zone, or, in
 * fly-shoot mode, pins the rig at a fixed offset from a moving target. Update picks one of these
 * paths each frame and reads the live offsets tempDistance (x), tempHeigh (y) and tempWidth (z).
 * SetCameraDepth, SetSpeed and the close-up coroutine overwrite these offsets, and the coroutine
 * restores them afterwards. A decaying shake tweens the child MainCamera's local position, while
 * following moves the rig in world space, so the two add up. Helpers turn field of view and aspect
 * into the visible z span at a target's x distance, for screen checks and for clamping the rig
 * between two limit transforms.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
    public Camera UICamera;
    public Camera MainCamera;
    public Camera BlackCamera;
    MotionBlur mb;
    /// <summary>
    /// Set in Awake; OnEnable and other scripts reach the manager through this static reference.
    /// </summary>
    public static CameraManager Instance;
    
    private Vector3 TargetPosition;

    /// <summary>
    /// None snaps once and then switches to NormalFollw; SkillFollow leaves the rig where it is;
    /// LockScreen also tracks x, snaps on moving planes and clamps z between the limits.
    /// </summary>
    public CameraFollowType followType;
    //up光柱子位置
    [System.NonSerialized]
    public Transform[] OriDoorTFs = new Transform[2];
    public Transform LookTargetTF;
    Animator CameraShakeAnimator;

    /// <summary>
    /// Rig displacement between the starts of the last two non-fly-shoot Updates, so it includes
    /// the previous frame's follow move and any tween movement.
    /// </summary>
    public Vector3 curMoveV3;    
    private Vector3 lastPositonV3;

    public CameraEffects[] CameraEffectSet;

    /// <summary>
    /// Defaults copied into the temp* offsets in Awake; cameraNear restores the saved offsets
    /// rather than these.
    /// </summary>
    public float originWidth;
    public float originHeight;
    public float originDistance;

    //closeview
    public float tempWidth;
    public float tempDistance;
    public float tempHeigh;
    [System.NonSerialized]
    public float tempSpeed;
    //最大偏移距离
    public float sceenXoffset;
    public float sceenYoffset;
    /// <summary>
    /// Base for SmoothDamp's smooth time, which is multiplied by deltaTime; for example 5 × 0.02 s
    /// gives 0.1 s, so a smaller value follows faster.
    /// </summary>
    public float Speed;
    public float SpeedY;

    bool jumpBound=false;

    //飞行射击模式相关/////////
    public ShootCameraMoveType curCameraMoveType;
    /// <summary>
    /// Tilt in degrees that GetMoveForward uses for UpMove and DownMove.
    /// </summary>
    public float RampMoveTitle;
    public float flyShootSpeed = 5f;
    public float flyShootSpeedAddRate = 1f;
    public Vector3 CurMoveForward;
    [System.NonSerialized]
    public Transform ShootTypeTarget;        //移动目标
    bool isStop = false;

    public float SkillView;     //技能视野参数
    public float skillviewduration; //技能视野变换持续时间
    /// <summary>
    /// Field of view captured by the most recent SkillCamera call; SkillCameraRest tweens back to
    /// it.
    /// </summary>
    private float restview;     //存储固有视野的值

    

    #region 相机震动相关
    /// <summary>
    /// Local offset the current shake leg tweens toward; its sign cycles positive, negative, zero.
    /// </summary>
    private float shakeNowStrength;     //相机震动的值
    private float nowAttenuation;       //震动衰减系数
    private float nowMinStrehgth;          //小于该震动的最低值停止震动
    private float durtion;              //震动的持续
    /// <summary>
    /// Duration of the current leg; the leg from +A to -A gets twice durtion because it covers
    /// twice the distance.
    /// </summary>
    private float tempDurtion;
    private CameraShakeType nowShakeType;   //震动类型
    private bool isShake;               //相机是否正在震动
    private bool isDoMove;              //相机是否正在移动
    /// <summary>
    /// Current amplitude, reduced by the attenuation fraction after each full cycle.
    /// </summary>
    private float tempStrength;
    private float tempPos;              //记录每次移动的位置
    #endregion



    public Transform LimitminZ;
    public Transform LimitmaxZ;

    void Awake()
    {
        TargetPosition = transform.position;
        Instance = this;

        // Both lookups need active scene objects with exactly these names.
        UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
        MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        CameraShakeAnimator = GetComponentInChildren<Animator>();
        // The temp* values are the ones Update reads; only the origin* defaults are meant to be
        // edited in the inspector.
        tempHeigh = originHeight;
        tempDistance = originDistance;
        tempWidth = originWidth;
        tempSpeed = Speed;
        mb = GetComponentInChildren<MotionBlur>();
        lastPositonV3 = transform.position;
        isStop = false;
    }

    /// <summary>
    /// Needs LevelManger.Instance to exist; it resets the z limits to the level's doors, the move
    /// type to parallel with no tilt, the close-up flag and the blur.
    /// </summary>
    void OnEnable()
    {
        SetOriDoors(LevelManger.Instance.doorTFs);
        setCameraShow(true);
        SetCameraMoveType(ShootCameraMoveType.ParallelMove, 0);
        isNearScale = false;
        CameraManager.Instance.ShowCameraBlur(false);
    }

    // Update is called once per frame
    void Update()
    {
        // With no player there is nothing to follow, so no following or shake runs.
        if (!Player.Instance)
            return;
       
        // Set by SetStopCamera and MoveToTarget so scripted tweens can move the rig without Update
        // overriding it; this also pauses the shake.
        if(isStop)
        {
            return;
        }

        // During a close-up cameraNear has pointed LookTargetTF at its own target, so it is not
        // reset to the player.
        if (!isNearScale)
        {
            if (LookTargetTF != Player.Instance.curTransform)
            {
                LookTargetTF = Player.Instance.curTransform;
            }
           
        }

        //飞行模式单独处理
        //飞行射击
        if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
        {
            // Fly-shoot mode places the rig directly at the offset, with no smoothing, dead zone,
            // limits or shake.
            if (GameManager.Instance.gamestate == GameState.GameRun)
            {
                if (!Vehicle.Instance.isWillDead && ShootTypeTarget != null)
                    transform.position = ShootTypeTarget.position + new Vector3(tempDistance, tempHeigh, tempWidth);
            }


        }
        else
        {
            curMoveV3 = transform.position - lastPositonV3;
            lastPositonV3 = transform.position;
            //镜头震动
            shakeScreen();
            // The shake is handled before following, so the child camera's local offset and the
            // rig's world move combine in the same frame.
            switch (followType)
            {
                // First frame: jump straight to the offset so the smoothing does not start from
                // far away.
                case CameraFollowType.None:
                    if (Player.Instance)
                    {
                        transform.position = LookTargetTF.position + new Vector3(tempDistance, tempHeigh, tempWidth);
                    }
                    followType = CameraFollowType.NormalFollw;
                    break;
                case CameraFollowType.NormalFollw:
                    // Example: target z 10, tempWidth 2, sceenXoffset 3, rig z 16 gives |12 − 16|
                    // = 4 > 3; the rig is ahead, so it heads for z 15, the near edge of the dead
                    // zone, and x heads for the target's x + tempDistance.
                    if (Mathf.Abs(LookTargetTF.position.z + tempWidth - transform.position.z) > sceenXoffset)
                    {
                        if (Mathf.Abs(transform.position.z - (LookTargetTF.position.z + tempWidth)) > 0.1f)
                        {
                            if (transform.position.z < LookTargetTF.position.z + tempWidth)
                            {
                                Vector3 vv = Vector3.zero;
                                // A fresh zero velocity is passed on every call, so SmoothDamp
                                // carries no velocity from one frame to the next.
                                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth - sceenXoffset), ref vv, tempSpeed * Time.deltaTime);
                            }
                            else
                            {
                                Vector3 vv = Vector3.zero;
                                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth + sceenXoffset), ref vv, tempSpeed * Time.deltaTime);
                            }

                        }
                    }

                    // Upward movement keeps a dead zone of sceenYoffset below the goal height, but
                    // a target below the rig makes it move straight to the goal height.
                    if (LookTargetTF.position.y + tempHeigh - transform.position.y > sceenYoffset)
                    {
                        if (LookTargetTF.position.y + tempHeigh - transform.position.y > 0.1f)
                        {
                            Vector3 vv = Vector3.zero;
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh - sceenYoffset, transform.position.z), ref vv, tempSpeed * Time.deltaTime);
                        }
                    }
                    else
                    {
                        if (LookTargetTF.position.y + tempHeigh < transform.position.y)
                        {
                            Vector3 vv = Vector3.zero;
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vv, tempSpeed * Time.deltaTime);
                        }
                    }
                    break;
                case CameraFollowType.SkillFollow:
                    break;
                case CameraFollowType.LockScreen:


                    // Same z dead-zone logic as NormalFollw.
                    if (Mathf.Abs(LookTargetTF.position.z + tempWidth - transform.position.z) > sceenXoffset)
                    {
                        if (Mathf.Abs(transform.position.z - (LookTargetTF.position.z + tempWidth)) > 0.1f)
                        {
                            if (transform.position.z < LookTargetTF.position.z + tempWidth)
                            {
                                Vector3 vv = Vector3.zero;
                                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth - sceenXoffset), ref vv, tempSpeed * Time.deltaTime);
                            }
                            else
                            {
                                Vector3 vv = Vector3.zero;
                                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, LookTargetTF.position.z + tempWidth + sceenXoffset), ref vv, tempSpeed * Time.deltaTime);
                            }
                        }
                    }

                    // Unlike NormalFollw, the upward move here heads for the full goal height with
                    // no dead-zone margin.
                    if (LookTargetTF.position.y + tempHeigh - transform.position.y > sceenYoffset)
                    {
                        if (LookTargetTF.position.y + tempHeigh - transform.position.y > 0.1f)
                        {
                            Vector3 vv = Vector3.zero;
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vv, tempSpeed * Time.deltaTime);
                        }
                    }
                    else
                    {
                        if (LookTargetTF.position.y + tempHeigh < transform.position.y)
                        {
                            Vector3 vv = Vector3.zero;
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh , transform.position.z), ref vv, tempSpeed * Time.deltaTime);
                        }
                        else
                        {
                            //这里加左右不动
                            Vector3 vv = Vector3.zero;
                            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, LookTargetTF.position.y + tempHeigh, transform.position.z), ref vv, tempSpeed * Time.deltaTime);
                        }
                    }
                    // x is tracked separately so the depth offset is kept even when neither the z
                    // nor the y test moved the rig.
                    if (Mathf.Abs(transform.position.x - (LookTargetTF.position.x + tempDistance)) > 0.1f)
                    {
                        Vector3 vv = Vector3.zero;
                        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LookTargetTF.position.x + tempDistance, transform.position.y, transform.position.z), ref vv, tempSpeed * Time.deltaTime);
                    }

                    // On a moving platform all smoothing is replaced by an exact snap to the
                    // offset.
                    if (Player.Instance.isOnMovePlane)
                    {
                        transform.position = LookTargetTF.position + new Vector3(tempDistance, tempHeigh, tempWidth);
                    }

                    //相机边界限制
                    if (transform.position.z - LimitminZ.position.z < GetCameraView() * 0.5f)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, LimitminZ.position.z + GetCameraView() * 0.5f);
                    }
                    else if (LimitmaxZ.position.z - transform.position.z < GetCameraView() * 0.5f)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, LimitmaxZ.position.z - GetCameraView() * 0.5f);
                    }
                    break;
            }
        }
        
    }

    public void SetStopCamera(bool isStop)
    {
        this.isStop = isStop;
    }

    #region 与动画无关的相机视野改变

    /// <summary>
    /// 视野变化
    /// </summary>
    public void SkillCamera()
    {        
        // A second call while a tween is running captures the field of view at that moment as the
        // value to return to.
        restview = MainCamera.fieldOfView;     
        MainCamera.DOFieldOfView(SkillView, skillviewduration);
    }
    /// <summary>
    /// 回到固有视野
    /// </summary>
    public void SkillCameraRest()
    {
        MainCamera.DOFieldOfView(restview, skillviewduration);
    }
    #endregion

    #region 相机的震动效果
    #region 震动等级的效果，在后期的编辑中可以调用
    /// <summary>
    /// 进入方向的震动
    /// </summary>
    /// <param name="sharkDuration">震动的总时长</param>
    /// <param name="sharkStrength">震动最大值</param>
    public void DepthShark(float sharkDuration, float sharkStrength)
    {
        #region 深度方向的震动
        // The float strength applies to all axes, while the two methods below restrict the shake
        // to z or y through a vector.
        MainCamera.transform.DOShakePosition(sharkDuration, sharkStrength);
        #endregion
    }

    /// <summary>
    /// 镜头转动时的震动
    /// </summary>
    /// <param name="sharkDuration">震动的总时长</param>
    /// <param name="sharkStrength">震动最大值</param>
    public void HorizontalShark(float sharkDuration, float sharkStrength)
    {
        #region 水平方向的震动
        MainCamera.transform.DOShakePosition(sharkDuration, Vector3.forward * sharkStrength);
        #endregion
    }

    /// <summary>
    /// 上下方向的震动效果
    /// </summary>
    public void VerticalShark(float sharkDuration, float sharkStrength, int vibrato)
    {
        this.MainCamera.transform.DOShakePosition(sharkDuration, Vector3.up * sharkStrength, vibrato);
    }
    #endregion

    /// <summary>
    /// 相机的简单震动
    /// </summary>
    /// <param name="shakeType">震动的类型</param>
    public void CameraShake(CameraShakeType shakeType)
    {
        // Plays the Animator state named after the enum value from its start on any layer, so each
        // CameraShakeType name needs a matching state.
        CameraShakeAnimator.Play(shakeType.ToString(), -1, 0);
    }

    /// <summary>
    /// 相机的震动效果
    /// </summary>
    /// <param name="shakeType">震动的类型</param>
    /// <param name="shakeStrength">震动的最大值</param>
    /// <param name="Attenuation">震动的衰减系数，0~1</param>
    /// <param name="minStrehgth">震动的最低值</param>
    public void CameraShake(CameraShakeType shakeType, float shakeStrength, float Attenuation, float minStrehgth, float dur)
    {
        // A new request is ignored until the running shake finishes; absolute values are stored
        // because GetShakeStrength itself makes the signs alternate.
        if (isShake)
            return;
        shakeNowStrength = Mathf.Abs(shakeStrength);
        nowAttenuation = Mathf.Abs(Attenuation);
        nowMinStrehgth = Mathf.Abs(minStrehgth);
        nowShakeType = shakeType;
        tempStrength = Mathf.Abs(shakeStrength);
        durtion = dur;
        tempDurtion = dur;
        isShake = true;
    }

    /// <summary>
    /// 具体震动方法
    /// </summary>
    private void shakeScreen()
    {
        // Each type tweens a single local axis toward shakeNowStrength; when the axis equals that
        // value exactly, GetShakeStrength picks the next target, and isDoMove stops a second tween
        // from starting while one runs.
        if (isShake)
        {
            switch (nowShakeType)
            {
                case CameraShakeType.DepthShark:
                    #region 深度方向的震动
                    if (MainCamera.transform.localPosition.x == shakeNowStrength)
                    {
                        GetShakeStrength();
                    }
                    else
                    {
                        if (!isDoMove)
                        {
                            isDoMove = true;
                            MainCamera.transform.DOLocalMoveX(shakeNowStrength, tempDurtion, false).OnComplete(delegate { isDoMove = false; });
                        }
                    }
                    #endregion
                    break;
                case CameraShakeType.HorizontalShark:
                    #region 水平方向的震动
                    if (MainCamera.transform.localPosition.z == shakeNowStrength)
                    {
                        GetShakeStrength();
                    }
                    else
                    {
                        if (!isDoMove)
                        {
                            isDoMove = true;
                            MainCamera.transform.DOLocalMoveZ(shakeNowStrength, tempDurtion, false).OnComplete(delegate { isDoMove = false; });
                        }
                    }
                    #endregion
                    break;
                case CameraShakeType.VerticalShark:
                    #region 上下方向的震动
                    if (MainCamera.transform.localPosition.y == shakeNowStrength)
                    {
                        GetShakeStrength();
                    }
                    else
                    {
                        if (!isDoMove)
                        {
                            isDoMove = true;
                            MainCamera.transform.DOLocalMoveY(shakeNowStrength, tempDurtion, false).OnComplete(delegate { isDoMove = false; });
                        }
                    }
                    #endregion
                    break;
            }
        }
    }

    /// <summary>
    /// 获取震动的强度
    /// </summary>
    private void GetShakeStrength()
    {
        // Trace with strength 1, attenuation 0.5, minimum 0.3 and dur 0.1: legs go to +1 (0.1 s),
        // −1 (0.2 s), 0 (0.1 s), then +0.5, −0.5, 0; then |0.5 − 0.25| = 0.25 ≤ 0.3, so the shake
        // stops.
        if (shakeNowStrength > 0)
        {
            shakeNowStrength = -tempStrength;
            tempDurtion = 2 * durtion;
        }
        else if (shakeNowStrength == 0)
        {
            // The stop test uses the next amplitude; with attenuation 0 and a strength above the
            // minimum the amplitude never shrinks and the cycle repeats.
            if (Mathf.Abs(tempStrength - nowAttenuation * tempStrength) <= nowMinStrehgth)
            {
                tempStrength = 0;
                shakeNowStrength = 0;
                // The shake ends by putting the child camera back at local zero, its resting
                // offset in the rig.
                this.MainCamera.transform.localPosition = Vector3.zero;
                isShake = false;
            }
            else
            {
                tempStrength -= nowAttenuation * tempStrength;
                shakeNowStrength = tempStrength;
                tempDurtion = durtion;
            }
        }
        else
        {
            shakeNowStrength = 0f;
            tempDurtion = durtion;
        }
    }   
    #endregion
    
    /// <summary>
    /// 显示黑屏图摄像机
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowBlackCamera(bool isShow)
    {
        this.BlackCamera.gameObject.SetActive(isShow);
    }

    public void ShowCameraBlur(bool isShow)
    {
        // mb stays null when there is no MotionBlur child, and the call then does nothing.
        if(mb!=null)
        {
            mb.enabled = isShow;
        }
    }

    /// <summary>
    /// 镜头限制
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    public void SetMoveLimit(Transform left, Transform right)
    {
        LimitminZ = left;
        LimitmaxZ = right;
    }
    public bool CheckIsInCamera(Transform target)
    {
        return CheckIsInCamera(target, 0);
    }

    #region 检查是否在屏幕内，使用与SceneSirpawn中/////超出屏幕，不管上下左右
    /// <summary>
    /// Works with a camera looking along the x axis: the visible half-width along z at depth d is
    /// d·tan(fov/2)·aspect. For example, d 10, fov 60 and aspect 16/9 give about 10.26. Only z is
    /// tested, and distance widens the band.
    /// </summary>
    public bool CheckIsInCamera(Transform target, float distance)
    {
        float tempNum = Mathf.Abs(MainCamera.transform.position.x - target.position.x);
        float fTargetAngle = MainCamera.fieldOfView * 0.5F * Mathf.Deg2Rad;
        float tempNumZ = tempNum * Mathf.Tan(fTargetAngle) * MainCamera.aspect;
        if (target.position.z >= MainCamera.transform.position.z - tempNumZ - distance
            && target.position.z <= MainCamera.transform.position.z + tempNumZ + distance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region 获取相对于屏幕的具体位置信息  在屏幕中心，-1，需要换算,屏幕左边缘

    /// <summary>
    /// 获取目标在屏幕的位置信息
    /// </summary>
    /// <param name="target"></param>
    /// <param name="targetPos">x轴为目标高度，z轴为屏幕左右位置比[-0.5,0.5],100为验证位置</param>
    /// <returns></returns>
    /// 
    public Vector3 GetTargetPos(Transform target, Vector3 targetPos)
    {
        //距离
        float tempNum = Mathf.Abs(MainCamera.transform.position.x - target.position.x);
        float fTargetAngle = MainCamera.fieldOfView * 0.5F * Mathf.Deg2Rad;
        float temYNum = tempNum * Mathf.Tan(fTargetAngle);
        float tempNumZ = temYNum * MainCamera.aspect;

        float y = 0;
        if (targetPos.y >= 100)
        {
            y = 10;
        }
        else
        {
            y = MainCamera.transform.position.y + temYNum * targetPos.y;
        }
        float z = MainCamera.transform.position.z + tempNumZ * targetPos.z;
        return new Vector3(target.position.x, y, z);
    }

    /// <summary>
    /// 获取销毁边界
    /// </summary>
    /// <returns></returns>
    public bool CheckDeath(Transform target, float distance)
    {
        // Only the trailing edge is tested, so this returns false once the target is more than
        // distance behind the visible band.
        float tempNum = Mathf.Abs(MainCamera.transform.position.x - target.position.x);
        float fTargetAngle = MainCamera.fieldOfView * 0.5F * Mathf.Deg2Rad;
        float tempNumZ = tempNum * Mathf.Tan(fTargetAngle) * MainCamera.aspect;
        if (target.position.z >= MainCamera.transform.position.z - tempNumZ - distance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    /// <summary>
    /// 获取相机左右幅度范围
    /// </summary>
    /// <returns></returns>
    public float GetCameraView()
    {
        // Full visible z width at the player's x depth, which is twice CheckIsInCamera's
        // half-width.
        float tempNum = Mathf.Abs(MainCamera.transform.position.x - Player.Instance.curTransform.position.x);
        float fTargetAngle = MainCamera.fieldOfView * 0.5F * Mathf.Deg2Rad;
        float tempNumZ = tempNum * Mathf.Tan(fTargetAngle) * MainCamera.aspect;

        return 2* tempNumZ;
    }

    /// <summary>
    /// 设置视角高度、角度
    /// </summary>
    /// <param name="heigh"></param>
    /// <param name="distance"></param>
    /// <param name="speed"></param>
    public void SetCameraDepth(float width, float heigh, float distance, float speed, Vector3 cameraRotation)
    {
        // width is the z offset, heigh the y offset and distance the x offset; the rotation goes
        // to the child camera, not to the rig.
        tempDistance = distance;
        tempHeigh = heigh;
        tempWidth = width;
        tempSpeed = speed;
        if (MainCamera)
        {
            MainCamera.transform.localEulerAngles = cameraRotation;
        }
    }

    public void SetFlyShootSpeed(float speed)
    {
        flyShootSpeed = speed;
    }

    public void setCameraShow(bool isShow)
    {
        if (MainCamera)
        {
            MainCamera.gameObject.SetActive(isShow);
        }
    }

    #region 飞行射击模式部分/////////////////////////////

    /// <summary>
    /// Needs at least two entries: index 0 becomes the lower z limit and index 1 the upper.
    /// </summary>
    public void SetOriDoors(Transform[] oriDoors)
    { 
        OriDoorTFs = oriDoors;
        LimitminZ = OriDoorTFs[0];
        LimitmaxZ = OriDoorTFs[1];
    }

    public void SetCameraMoveType(ShootCameraMoveType moveType,float titleAngle)
    {
        curCameraMoveType = moveType;
        RampMoveTitle = titleAngle;
        // The forward vector is recomputed here only, so changing RampMoveTitle directly leaves it
        // stale.
        CurMoveForward = GetMoveForward();
    }

    Vector3 GetMoveForward()
    {
        if (curCameraMoveType == ShootCameraMoveType.UpMove)
        {
            // A unit vector in the y–z plane; a tilt of 30° gives (0, 0.5, 0.866), and DownMove
            // flips y.
            return new Vector3(0, Mathf.Sin(RampMoveTitle * Mathf.Deg2Rad), Mathf.Cos(RampMoveTitle * Mathf.Deg2Rad));
        }
        else if (curCameraMoveType == ShootCameraMoveType.DownMove)
        {
            return new Vector3(0, -Mathf.Sin(RampMoveTitle * Mathf.Deg2Rad), Mathf.Cos(RampMoveTitle * Mathf.Deg2Rad));
        }

        return Vector3.forward;
    }

    public void SetTargetMove(Transform target)
    {
        // Fly-shoot Update follows this transform while the game runs and the vehicle is not
        // dying.
        ShootTypeTarget = target;
    }

    #endregion////////////////////////////////////////////

    #region 镜头拉近拉远相关
    public void MoveToTarget(Vector3 pos, Vector3 rot, float stayTm)
    {
        // Shorthand with 1 s outgoing and return tweens, and following paused.
        MoveToTarget(pos, rot, stayTm, 1, 1);
    }

    //停留时间，前进时间，后退时间
    public void MoveToTarget(Vector3 pos, Vector3 rot, float stayTm, float goTm, float backTm,bool isStopCamera=true)
    {
        // With isStopCamera true, following stays paused until the return tween completes; with
        // false it is never paused, and the outgoing tween's callback only clears the flag.
        if(isStopCamera)
            SetStopCamera(true);

        Vector3 targetPos = pos;
        //取消之前的动画
        this.transform.DOKill();
        this.transform.DOMove(targetPos, goTm).OnComplete(delegate
        {
            //动作执行完毕，状态跳转
            if (!isStopCamera)
            {
                SetStopCamera(false);
            }
        });

        if (rot != Vector3.zero)
        {
            this.transform.DORotate(rot, goTm);
        }

        // A negative stayTm schedules no return, so a paused camera stays paused until
        // SetStopCamera(false) is called.
        if (stayTm >= 0)
        {
            // The value handed over is stayTm + goTm, which covers the outgoing tween and then the
            // stay.
            Tool.SetCoroutine(this, delegate
            {
                // The return point is computed when the return starts, so the player's movement
                // during the stay is taken into account.
                targetPos = Player.Instance.curTransform.position + new Vector3(tempDistance, tempHeigh, tempWidth);

                if (rot != Vector3.zero)
                {
                    this.transform.DORotate(Vector3.zero, backTm);
                }

                this.transform.DOMove(targetPos, backTm).OnComplete(delegate
                {
                SetStopCamera(false);
                // Player movement is re-enabled only when the return tween completes.
                Player.Instance.SetMove(true);
                });

               

            }, stayTm + goTm);
        }
    }


    public void SetSpeed(float speed)
    {
        tempSpeed = speed;
    }

    /// <summary>
    /// Offsets saved by cameraNear before the close-up and restored after it.
    /// </summary>
    float beforeNearDistance;
    float beforeNearHeight;
    float beforeNearWidth;
    bool isNearScale;
    public void SetCameraNear(CameraProperty cameraProperty,Transform target)
    {
        StartCoroutine(cameraNear(cameraProperty.distance, cameraProperty.height, cameraProperty.width, cameraProperty.speed, cameraProperty.timeScale, cameraProperty.waitTm, target));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a timescale of 0.5 with waitTm 1 lasts 2 real seconds,
    /// and a timescale of 0 never resumes.
    /// </summary>
    IEnumerator cameraNear(float distance, float heigh, float width, float speed, float timescale, float waitTm,Transform target)
    {
        beforeNearDistance = tempDistance;
        beforeNearHeight = tempHeigh;
        beforeNearWidth = tempWidth;
        tempDistance = distance;
        tempHeigh = heigh;
        tempWidth = width;
        tempSpeed = speed;
        Time.timeScale = timescale;
        LookTargetTF = target;
        // Stops Update from resetting LookTargetTF to the player during the close-up.
        isNearScale = true;

        UIManager.mInstance.panelGame.SetShowWinEffect(true);
        yield return new WaitForSeconds(waitTm);
        tempDistance = beforeNearDistance;
        tempHeigh = beforeNearHeight;
        tempWidth = beforeNearWidth;
        // Speed and timeScale are reset to the base Speed and 1, not to their values before the
        // close-up.
        tempSpeed = this.Speed;
        Time.timeScale = 1;
        isNearScale = false;
        LookTargetTF = Player.Instance.curTransform;

        // The game panel may already be closed when the wait ends, so both lookups are checked
        // before the win effect is hidden.
        if (UIManager.mInstance.GetUIObject(EnumUIType.GamePanel)!=null && UIManager.mInstance.panelGame != null)
        {
            UIManager.mInstance.panelGame.SetShowWinEffect(false);
        }
    }

    #endregion


}
