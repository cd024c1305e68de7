/*
 * On enable, shows or hides the player's body according to isShow.
 */
using UnityEngine;

/// <summary>
/// 罗尔全身隐藏显示
/// </summary>
public class SetPlayerVisible : MonoBehaviour
{
    public bool isShow;
	//预留显示消失时间
    public float delay = -1f;

    void OnEnable()
    {

        // The default of -1, or any value of zero or less, applies the change immediately. A
        // positive delay defers it through a coroutine hosted on Player.Instance.
        if (delay<=0)
        {
            Player.Instance.SetBody(isShow);
        }
        else
        {
            Tool.SetCoroutine(Player.Instance, () =>
            {
                Player.Instance.SetBody(isShow);
            }, delay, false);
        }

    }
}
