/*
 * Postpones each activation of its object by delayTime seconds: it deactivates itself on enable,
 * then reactivates, with a flag skipping the repeat.
 */
using UnityEngine;

public class Delay : MonoBehaviour {
    public float delayTime=1;
    private bool reactivating;
    void OnEnable()
    {
        if (reactivating)
        {
            reactivating = false;
            return;
        }
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        reactivating = true;
        gameObject.SetActive(true);
    }
}
