using UnityEngine;

/// <summary>
/// MonoBehaviour singleton on its own object that survives scene loads.
/// </summary>
public class DDOLSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T mInstance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is made.
            if (_instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<T>();
            }
            return _instance;
        }
    }
}
