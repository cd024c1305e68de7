/*
 * Static helpers for gameplay and debugging: distances between body surfaces, single-axis position
 * setters for Transform, delayed coroutine calls, a timing benchmark, a random bonus, angle
 * conversion, and gizmo drawing of waypoint paths as straight lines or a Catmull-Rom curve. The
 * public time fields are declared here but not assigned in this class.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Tool
{
    public static float deltaTime;
    /// <summary>
    /// 无时间缩放
    /// </summary>
    public static float unscaledDeltaTime;
    public static float frameCount;
    public static float time;
    /// <summary>
    /// 无时间缩放
    /// </summary>
    public static float unscaledTime;
    public static float timeScale;

    private static float angleToRadianConstant = Mathf.PI / 180;

    /// <summary>
    /// Returns the gap between body surfaces, which is negative when they overlap. For example,
    /// centres 5 apart with radii 1 and 1.5 give 2.5.
    /// </summary>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius)
    {
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
    }
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius)
    {
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }

    /// <summary>
    /// Transform.position returns a struct copy, so one component cannot be assigned directly.
    /// These setters rebuild the vector with one axis replaced.
    /// </summary>
    public static void SetPositionX(this Transform t, float newX)
    {
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }
    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }
    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }
    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }
    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }
    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }

    /// <summary>
    /// Runs StartDelay on m, so the delayed action is lost if m's GameObject is deactivated or
    /// destroyed before it fires.
    /// </summary>
    public static Coroutine SetCoroutine(this MonoBehaviour m, Action action, float delayTime = 0, bool isIgnoreTimeScale = false)
    {
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }
    public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator)
    {
        return m.StartCoroutine(iEnumerator);
    }
    private static IEnumerator StartDelay(Action action, float delayTime, bool isIgnoreTimeScale = false)
    {
        if (isIgnoreTimeScale)
        {
            // Polls each frame against unscaled time, so the wait still runs while paused. With a
            // delay of 0 the loop never runs and the action fires at once, whereas the scaled
            // branch waits at least one frame.
            float tempTime = Time.unscaledTime + delayTime;
            while (Time.unscaledTime < tempTime)
            {
                yield return null;
            }
        }
        else
        {
            if (delayTime <= 0)
            {
                yield return null;
            }
            else
            {
                // WaitForSeconds counts scaled time, so it does not finish while Time.timeScale is
                // 0.
                yield return new WaitForSeconds(delayTime);
            }
        }

        // A null action is allowed and turns the call into a plain wait.
        if(action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 效率检测
    /// </summary>
    /// <param name="action"></param>
    /// <param name="Num"></param>
    public static void SetCheckEfficiency(Action action, int Num)
    {
        // Times Num calls with real time, which ignores the time scale, and logs the total in
        // seconds. The overload below uses 100000 calls.
        float time = Time.realtimeSinceStartup;
        for (int i = 0; i < Num; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - time));
    }
    public static void SetCheckEfficiency(Action action)
    {
        SetCheckEfficiency(action, 100000);
    }

    /// <param name="num"></param>
    /// <returns></returns>
    public static int GetAddRandom(int num)
    {
        // Range with int bounds excludes the upper bound, so a number above 1 gains 0 to 9. For
        // example, 5 gives 5 to 14, and any value of 1 or less gives exactly 1.
        return num > 1 ? num + UnityEngine.Random.Range(0, 10) : 1;
    }

    /// <summary>
    /// 角度到弧度
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static float GetAngleToRadian(float angle)
    {
        // For example, 180 becomes π.
        return angle * angleToRadianConstant;
    }
    /// <summary>
    /// 弧度到角度
    /// </summary>
    /// <param name="radian"></param>
    /// <returns></returns>
    public static float GetRadianToAngle(float radian)
    {
        return radian / angleToRadianConstant;
    }

    /// <summary>
    /// 绘制直线路径
    /// waypoints 路径点数组
    /// </summary>
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        // Draws one segment between each pair of consecutive points. Fewer than two points draws
        // nothing.
        for (int i = 0; i < wayPoints.Length - 1; i++)
        {
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]); //根据数组点画线
        }
    }

    /// <summary>
    /// 绘制曲线路径
    /// waypoints 路径点数组
    /// </summary>
    public static void SetDrawGizmosCurved(Vector3[] waypoints)
    {
        //gizmo线的开始位置为 数组的下标1
        Vector3[] gizmoLine = new Vector3[waypoints.Length + 2];
        //拷贝数组，从下标1开始复制
        waypoints.CopyTo(gizmoLine, 1);
        //下标为0的值 等于下标1的
        gizmoLine[0] = waypoints[1];
        //最后一个数与倒数第二个数一样
        gizmoLine[gizmoLine.Length - 1] = gizmoLine[gizmoLine.Length - 2];

        //线点数组
        Vector3[] linePoints;
        Vector3 point;

        // Samples ten points per padded entry. For example, 4 waypoints pad to 6 entries, giving
        // 60 segments and 61 samples. At least two waypoints are needed, because waypoints[1] is
        // read.
        int curveCount2 = gizmoLine.Length * 10;
        linePoints = new Vector3[curveCount2 + 1];
        for (int i1 = 0; i1 <= curveCount2; i1++)
        {
            //平滑度
            float pm = (float)i1 / curveCount2;
            //获取曲线上的点
            point = GetPointOnCurve(gizmoLine, pm);

            //将获取的绘制点赋值点数组
            linePoints[i1] = point;
        }

        // Joins each sample to the previous one to draw the curve.
        Vector3 prev = linePoints[0];
        for (int i2 = 1; i2 < linePoints.Length; i2++)
        {
            point = linePoints[i2];
            Gizmos.DrawLine(point, prev);
            prev = point;
        }
    }
    /// <summary>
    /// 获取曲线上的点
    /// </summary>
    private static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
    {
        // Evaluates a uniform Catmull-Rom spline. t from 0 to 1 is spread over length minus 3
        // sections, and the last section is clamped so that t = 1 gives u = 1. For example, with 6
        // points there are 3 sections, and t = 0.5 lands in section 1 with u = 0.5, using points 1
        // to 4. The result equals b at u = 0 and c at u = 1.
        int numSections = gizmoPoints.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * (float)numSections), numSections - 1);
        float u = t * (float)numSections - (float)currPt;

        Vector3 a = gizmoPoints[currPt];
        Vector3 b = gizmoPoints[currPt + 1];
        Vector3 c = gizmoPoints[currPt + 2];
        Vector3 d = gizmoPoints[currPt + 3];

        return .5f * (
        (-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b
        );
    }
}
