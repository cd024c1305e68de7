/*
 * Each time the object is enabled, it snaps back to the local position recorded in Awake and
 * tweens by addLocalMoveV3 over time seconds, optionally looping or ignoring time scale; disabling
 * kills the tween.
 */
using UnityEngine;
using DG.Tweening;


public class DoMoveControl : MonoBehaviour {
    
    Transform ThisTF;


    //初始位置
    Vector3 InitLocalPositionV3;

    //移动位置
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

    public bool beDirOnPlayer = false;

    void Awake () {

        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }

    void OnEnable () {
        // The reset matters because a re-enable in mid-tween would otherwise start from wherever
        // the object stopped, and each cycle would end further away.
        ThisTF.localPosition = InitLocalPositionV3;
        Tweener ts = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(ease);
        if (isLoop){
            ts.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {
            ts.SetUpdate(true);
        }
    }

    void OnDisable () {

        ThisTF.DOKill();

    }
}
