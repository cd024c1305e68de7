/*
 * Keeps a particle effect running while Time.timeScale is not 1 by advancing it manually with
 * unscaled frame time.
 */
using UnityEngine;

/// <summary>
/// 粒子收到timeScale影响的处理,挂在粒子上面使用
/// 只适用于挂载Particle System的顶层GameObject
/// </summary>
public class ParticleIgnoreTimeScale : MonoBehaviour
{
    private ParticleSystem myPS;
    private bool curIsSimulate;

    void Awake()
    {
        myPS = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (Time.timeScale == 1.0f)
        {
            if (curIsSimulate)//如果暂时上一帧是停止的,时间暂停恢复后,调用Play()==>Loop特效循环也不会执行.
            {
                myPS.Play();
                curIsSimulate = false;
            }
        }
        else
        {
            curIsSimulate = true;
            // Simulate with restart set to false continues from the current state, so the effect
            // runs at real-time speed while time is scaled.
            myPS.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
