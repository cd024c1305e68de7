/*
 * Counts pauses on top of Time.timeScale: each SetPause(true) adds one and stops time, each
 * SetPause(false) removes one, and time resumes at normalTimeScale only when the count reaches
 * zero. For example, two pauses followed by one unpause still leave time stopped.
 * SetNormalTimeScale stores the wanted speed and applies it at once only when nothing is paused.
 */
using UnityEngine;

public static class TimeScale
{
    private static int pauseNum = 0;
    private static float normalTimeScale = 1;

    public static void SetPause(bool isPause)
    {
        if (isPause)
        {
            pauseNum++;
            Time.timeScale = 0;
        }
        else
        {
            // An unpause with no pending pause is ignored, so the count never goes below zero.
            if (pauseNum > 0)
            {
                pauseNum--;
                if (pauseNum == 0)
                {
                    Time.timeScale = normalTimeScale;
                }
            }
        }
    }

    public static void SetNormalTimeScale(float timeScale)
    {
        normalTimeScale = timeScale;
        if (pauseNum == 0)
        {
            Time.timeScale = timeScale;
        }
    }
    public static bool GetCurIsPause()
    {
        return pauseNum == 0 ? false : true;
    }
}
