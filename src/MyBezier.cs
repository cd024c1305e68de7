/*
 * Samples a quadratic Bezier curve, defined by the positions of the first three control
 * transforms, into eleven evenly spaced points.
 */
using UnityEngine;

public static class MyBezier {
    

    public static Vector3[] GetBezier(Transform[] controlPoints)
    {
        int divisions = 50;
        // 只取点位
        Vector3[] resultPoints = new Vector3[11];
        int realDivision = 0;
        // Of i = 0 to 50, only multiples of 5 are kept, giving t = 0, 0.1 and so on up to 1.0,
        // which fills all 11 slots.
        for (int i = 0; i <= divisions; i++)
        {
            if (i % 5 == 0)
            {
                float t = (float)i / (float)divisions;
                resultPoints[realDivision] = CalculateCubicBezierPoint(t, controlPoints[0].position, controlPoints[1].position, controlPoints[2].position);
                realDivision++;
            }

        }
        return resultPoints;
    }


    /*  计算贝塞尔上的点  */
    private static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        float u = 1 - t;
        //计算u和t的乘积避免每次重复计算
        float tt = t * t;
        float uu = u * u;
        // The weights (1-t)², 2(1-t)t and t² sum to 1; at t = 0.5 they are 0.25, 0.5 and 0.25.
        float utt = 2 * u * t;
        // 起点影响的比重
        Vector3 p = uu * p0;
        // 控制点1影响的比重
        p += utt * p1;
        // 终点影响的比重
        p += tt * p2;

        return p;
    }

}
