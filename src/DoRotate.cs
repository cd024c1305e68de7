/*
 * Each time the object is enabled, its local rotation tweens from the Euler angles recorded in
 * Awake by RotateV3, with FastBeyond360 so turns past 360 degrees are kept; disabling kills the
 * tween and restores the starting angles.
 */
using UnityEngine;
using DG.Tweening;

public class DoRotate : MonoBehaviour {

    Transform ThisTF;

    //旋转
    Vector3 InitV3;
    public Vector3 RotateV3;

    //时间
    public float time = 1f;

    //是否循环
    public bool IsLoop = false;
    public LoopType _looptype;

    //是否忽略时间缩放
    public bool isUnscaled = false;

    //动画曲线
    public Ease ease;

    void Awake () {

        ThisTF = this.transform;
        InitV3 = ThisTF.localEulerAngles;

    }

    void OnEnable () {

        // The target counts from InitV3 rather than the current angles, so every enable rotates by
        // the same amount.
        Tweener te = ThisTF.DOLocalRotate(InitV3 + RotateV3, time,RotateMode.FastBeyond360).SetEase(ease);
        if (IsLoop)
        {
            te.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {

            te.SetUpdate(true);
        }

    }

    void OnDisable () {

        ThisTF.DOKill();

        //旋转还原
        ThisTF.localEulerAngles = InitV3;


    }
}
