/*
 * Flies the owning role's transform to a point one unit along -x from Player.Instance.gijiela,
 * with gravity off during the flight. OnEnable fixes the target and calls SetMove. SetMove records
 * the starting distance, then either steers frame by frame in the Shoot coroutine when isUseReal
 * is set, or runs DOTween tweens over MoveTm. Both paths deactivate this object and turn gravity
 * back on when they finish.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ParabolaMove : MonoBehaviour {

    Transform MyTF;
    Vector3 tarPos;

    [VisibilityWithBool("isUseReal", true)]
    public float MoveSpeed;

    [VisibilityWithBool("isUseReal", false)]
    public float MoveTm;

    [VisibilityWithBool("isUseReal", false)]
    public float MoveDistanceY;

    float DistanceToTarget;

    public bool isUseReal;

    RoleBase roleBase;
    private bool isMove = true;

    void Awake()
    {
        roleBase = GetComponentInParent<RoleBase>();
        MyTF = roleBase.curTransform;
    }

    void OnEnable()
    {
        tarPos = Player.Instance.gijiela.position-new Vector3(1,0,0);

        roleBase.isGravity = false;

        SetMove();

    }
    IEnumerator Shoot()
    {
        while (isMove)
        {
            Vector3 targetPos = tarPos;
            MyTF.LookAt(targetPos);

            // The upward tilt shrinks with the remaining distance. At the start the ratio is 1,
            // giving 45°, which is clamped to 42°; halfway it gives 22.5°. This makes the path arc
            // and then flatten toward the target.
            float angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45f;
            MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0, 0);

            float currentDist = Vector3.Distance(MyTF.position, tarPos);
            // Within 0.5 units the flight ends, but this frame's Translate below still runs.
            if (currentDist < 0.5f)
            {
                isMove = false;
                transform.gameObject.SetActive(false);
                roleBase.isGravity = true;
            }

            // The step is capped at the remaining distance, so it never overshoots the target.
            MyTF.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, currentDist));

            yield return null;
        }
    }
    void PathMove()
    {
        // Vertically, the role rises MoveDistanceY over the first half of MoveTm and then falls to
        // the target's y over the second half. Z moves linearly over the full MoveTm, and that
        // tween's completion ends the flight. X is not tweened.
        MyTF.DOMoveY(MyTF.position.y + MoveDistanceY, MoveTm / 2).SetEase(Ease.OutQuad)
            .OnComplete(() =>
        {
            MyTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.InQuad);
        });
        MyTF.DOMoveZ(tarPos.z, MoveTm).SetEase(Ease.Linear)
            .OnComplete(() =>
        {
            this.transform.gameObject.SetActive(false);
            roleBase.isGravity = true;
        });
    }

    public void SetMove()
    {
        isMove = true;
        // This is the baseline for the distance ratio that sets the pitch in Shoot.
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);

        if (isUseReal)
        {
            StartCoroutine(Shoot());
        }
        else
        {
            PathMove();
        }


    }
}
