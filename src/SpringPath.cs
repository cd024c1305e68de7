/*
 * Spring path that caches its own transform for Spring's pathTF checks and holds a roll-loop
 * index.
 */
using UnityEngine;
using DG.Tweening;
public class SpringPath : PathBase
{
    [TooltipAttribute("0滚着转1竖着转")]
    public int rollLoopI;
    public bool isRollLoop;

    [System.NonSerialized]
    public Transform thisTF;
    private void Awake()
    {
        thisTF = transform;
    }
}
