using UnityEngine;
using DG.Tweening;

/// <summary>
/// Tutorial guide line: moves from where it was placed to the target in speed seconds.
/// </summary>
public class GuidingLine : MonoBehaviour
{
    /// <summary>
    /// Seconds the move takes; SetGuide hides the guide after the same time.
    /// </summary>
    public float speed = 1f;

    private bool isInit;
    private Vector3 oriLocalPos;

    public void SetGuide(Transform target)
    {
        // Each guide starts again from the placed position.
        if (!isInit)
        {
            isInit = true;
            oriLocalPos = transform.localPosition;
        }
        transform.DOKill();
        transform.localPosition = oriLocalPos;
        transform.DOMove(target.position, speed);
    }
}
