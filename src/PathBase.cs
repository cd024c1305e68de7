/*
 * Builds a DOTween path tween for another transform from this object's waypoints, starting at
 * startPointI, and draws the waypoints as gizmos. SetPathMove and getMovePoints slice the same
 * points, and the tween settings come from the public fields.
 */
using DG.Tweening;
using UnityEngine;

public class PathBase : MonoBehaviour
{
    public enum TimeValue { time, speed };
    public enum LoopMode { none, loop, pingPong, random, yoyo };

    public Transform[] pathPointTFs = new Transform[0];

    private Vector3[] pathPoints;

    /// <summary>
    /// true:闭合路径    false:不闭合路径
    /// </summary>
    public bool isClosePath;

    /// <summary>
    /// true:动画会优先移到动画起始点    false:物体直接移到动画起始点
    /// </summary>
    public bool isMoveToPath;

    public AxisConstraint lockPosition;
    public AxisConstraint lockRotation;

    [System.NonSerialized]
    public int startPointI = 0;

    public LoopMode loopMode;

    /// <summary>
    /// Units per second when timeValue is speed; otherwise the tween duration in seconds.
    /// </summary>
    public float speed;

    //  按时间或按速度移动
    public TimeValue timeValue = TimeValue.speed;
    // 路径类型
    public PathType pathType = PathType.CatmullRom;

    public Tween SetPathMove(Transform moveTF)
    {
        pathPoints = new Vector3[pathPointTFs.Length - startPointI];

        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = pathPointTFs[i + startPointI].position;
        }

        // Without isMoveToPath the object jumps to the first used waypoint; with it, the tween
        // first travels there from the current position.
        if (!isMoveToPath)
        {
            moveTF.position = pathPoints[0];
        }

        TweenParams tweenParams = new TweenParams();
        if (timeValue == TimeValue.speed)
            tweenParams.SetSpeedBased(true);

        // Only loop and yoyo repeat, and they repeat forever; none, pingPong and random leave the
        // tween playing once.
        if (loopMode == LoopMode.loop)
            tweenParams.SetLoops(-1, LoopType.Restart);
        else if (loopMode == LoopMode.yoyo)
            tweenParams.SetLoops(-1, LoopType.Yoyo);


        // The path runs in Full3D with a path resolution of 10. SetOptions closes the path back to
        // the first point when isClosePath is set and applies the axis locks.
        Tween tween = moveTF.DOPath(pathPoints, speed, pathType, PathMode.Full3D, 10).SetAs(tweenParams).SetEase(Ease.Linear).
            SetOptions(isClosePath, lockPosition, lockRotation);

        return tween;
    }

    public Vector3[] getMovePoints()
    {
        Vector3[] pathPoints = new Vector3[pathPointTFs.Length - startPointI];

        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = pathPointTFs[i + startPointI].position;
        }

        return pathPoints;
    }

    void OnDrawGizmos()
    {
        if (pathPointTFs.Length <= 1)
            return;

        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if (pathPointTFs[i] == null)
                return;
        }

        // One extra slot repeats the first point so the closing segment is drawn.
        Vector3[] targetPos = new Vector3[pathPointTFs.Length + (isClosePath ? 1 : 0)];

        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            targetPos[i] = pathPointTFs[i].position;
        }

        if (isClosePath)
            targetPos[targetPos.Length - 1] = targetPos[0];

        Gizmos.color = Color.red;

        if (pathType == PathType.Linear)
        {
            Tool.SetDrawGizmosStraight(targetPos);
        }
        else
        {
            Tool.SetDrawGizmosCurved(targetPos);
        }
    }
}
