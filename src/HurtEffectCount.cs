/*
 * Decrements the shared DataManager.Instance.HurtEffectCount each time this object is disabled,
 * which includes being destroyed while active.
 */
using UnityEngine;

public class HurtEffectCount : MonoBehaviour
{
    void OnDisable()
    {
        DataManager.Instance.HurtEffectCount--;
    }
}
