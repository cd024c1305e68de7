/*
 * When enabled, the object is placed at an offset from Player.Instance and tweens by a further
 * offset. The z of both offsets is scaled by the player's forward.z, so the movement follows the
 * way the player faces. While isStopMoveOut is set, Update checks each frame how far the object's
 * world z is from one of LevelManger's doorTFs. Once that distance is within distanceWithDoor, the
 * tween is killed and z is pinned at that distance from the door. The facing recorded at enable
 * chooses the door: index 1 when moving right, index 0 when moving left.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveOnPlayer : MonoBehaviour {

    Transform ThisTF;


    //相对玩家的位置
    public Vector3 disPositionV3;

    //移动位置偏移
    public Vector3 addLocalMoveV3;

    //移动时间
    public float time = 1f;

    //是否循环
    public bool isLoop = false;

    //循环类型
    public LoopType _looptype = LoopType.Yoyo;

    //是否忽略时间缩放
    public bool isUnscaled = false;

    //移动方式
    public Ease ease;

    //是否被大门阻挡
    public bool isStopMoveOut = false;

    //离门的距离
    [VisibilityWithBool("isStopMoveOut",true)]
    public float distanceWithDoor;

    //判断是否向右走
    bool isMoveRight = false;
    

    void Awake () {

        ThisTF = transform;
    }

    void OnEnable () {

        // Only z is scaled by forward.z, so an offset z of 3 lands at player z plus 3 when
        // forward.z is 1 and at player z minus 3 when it is -1; x and y are added as given.
        ThisTF.position = new Vector3(Player.Instance.transform.position.x + disPositionV3.x, Player.Instance.transform.position.y + disPositionV3.y,
                                      Player.Instance.transform.position.z + disPositionV3.z * Player.Instance.transform.forward.z);
        Vector3 targetV3 =new Vector3(addLocalMoveV3.x,addLocalMoveV3.y,addLocalMoveV3.z*Player.Instance.transform.forward.z);
        // The target is the position just placed plus the facing-scaled offset, so every enable
        // tweens from the spot beside the player.
        Tweener ts = ThisTF.DOLocalMove(ThisTF.localPosition+targetV3, time).SetEase(ease);
        if (isLoop)
        {
            ts.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {
            ts.SetUpdate(true);
        }

        //判断是否向右走
        isMoveRight = Player.Instance.transform.forward.z > 0;

    }

    void Update () {
        
        StopMoveOut();

    }

    void StopMoveOut () {
        
        if (isStopMoveOut)
        {
            //向右走
            if (isMoveRight)
            {
                if (Mathf.Abs(ThisTF.position.z - LevelManger.Instance.doorTFs[1].position.z)<=distanceWithDoor)
                {
                    ThisTF.DOKill();
                    // Example: with door z 50 and distanceWithDoor 2, once the object comes within
                    // 2 of 50 it is held at z 48, the lower-z side of door 1.
                    Tool.SetPositionZ(ThisTF,LevelManger.Instance.doorTFs[1].position.z - distanceWithDoor);

                }
            }
            //向左走
            else
            {
                if (Mathf.Abs(ThisTF.position.z - LevelManger.Instance.doorTFs[0].position.z) <= distanceWithDoor)
                {

                    ThisTF.DOKill();

                    // Here the object is held on the higher-z side of door 0, at the door's z plus
                    // distanceWithDoor.
                    Tool.SetPositionZ(ThisTF, LevelManger.Instance.doorTFs[0].position.z + distanceWithDoor);
                }
            }

        }
    }


    void OnDisable () {

        ThisTF.DOKill();

    }
}
