/// <summary>
/// Plain (not MonoBehaviour) singleton. mInstance, Instance and instance are the same object,
/// created on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T mInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    public static T Instance
    {
        get { return mInstance; }
    }

    public static T instance
    {
        get { return mInstance; }
    }
}
