/*
 * On each enable, DOTween scales the transform to ScaleV3 over Time seconds, optionally looping
 * forever and ignoring the time scale. On disable, the tween is killed and the scale from Awake is
 * restored, so the next enable starts from the original size.
 */
using UnityEngine;
using DG.Tweening;

public class DoScale : MonoBehaviour
{
    private Transform ThisTF;
    private Vector3 InitV3;
    public Vector3 ScaleV3;

    public float Time = 1f;
    public bool IsLoop;
    public LoopType _LoopType;
    public bool isUnscaled;

    private void Awake()
    {
        ThisTF = this.transform;
        InitV3 = ThisTF.localScale;
    }
    private void OnEnable()
    {
        var tween = ThisTF.DOScale(ScaleV3, Time);
        if (IsLoop)
        {
            tween.SetLoops(-1, _LoopType);
        }
        if (isUnscaled)
        {
            tween.SetUpdate(true);
        }
    }
    private void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.localScale = InitV3;
    }
}
