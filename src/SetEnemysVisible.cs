/*
 * Hides the level's enemies on enable and shows them again after delay seconds. The delayed call
 * runs through a coroutine hosted by Player.Instance rather than by this object.
 */
using UnityEngine;

public class SetEnemysVisible : MonoBehaviour {
    //预留时间  动画位移两秒后显示
    public float delay;
    void OnEnable()
    {
        LevelManger.Instance.SetEnemysVisible(false);
        Tool.SetCoroutine(Player.Instance, () =>
        {
            LevelManger.Instance.SetEnemysVisible(true);
        }, delay, false);
    }

}
