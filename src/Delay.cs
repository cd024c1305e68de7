using UnityEngine;

/// <summary>
/// Hides its own GameObject as soon as it is enabled, then shows it again after delayTime seconds.
/// </summary>
public class Delay : MonoBehaviour {
    public float delayTime=1;
    void OnEnable()
    {
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        gameObject.SetActive(true);
    }
}
