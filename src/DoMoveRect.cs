/*
 * Each time the object is enabled, DOTween moves its RectTransform's anchored 3D position to
 * GoalV3 over Time seconds with the chosen easing. The tween can loop forever and can ignore the
 * time scale. On disable, tweens are killed and the position captured in Awake is restored, so
 * every enable starts from the same place.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveRect : MonoBehaviour
{
    private RectTransform ThisTF;
    private Vector3 InitV3;
    public Vector3 GoalV3;

    public float Time = 1f;
    public bool IsLoop;
    public LoopType loopType;
    public Ease easeType;
    public bool isUnscaled;

    private void Awake()
    {
        ThisTF = this.transform.GetComponent<RectTransform>();
        InitV3 = ThisTF.anchoredPosition3D;
    }
    private void OnEnable()
    {
        var tween = ThisTF.DOAnchorPos3D(GoalV3, Time).SetEase(easeType);
        if (IsLoop)
        {
            // A loop count of -1 means the tween repeats without end.
            tween.SetLoops(-1, loopType);
        }
        if (isUnscaled)
        {
            // Updating on unscaled time keeps the tween moving while Time.timeScale is 0.
            tween.SetUpdate(true);
        }
    }
    private void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.anchoredPosition3D = InitV3;
    }
}
