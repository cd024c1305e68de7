/*
 * Marks its GameObject in Awake so that it survives scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
