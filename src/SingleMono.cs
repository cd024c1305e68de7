/*
 * This is a lazy singleton for components: Instance() reuses the cached T, or else finds one in
 * the scene, or else creates a persistent GameObject carrying a new T.
 */
using UnityEngine;

public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance = null;

	public static T Instance() //引用名称
	{
	    if (_instance == null) //如果当前实例无效
	    {
	        _instance = (T)FindObjectOfType(typeof(T)); //查找场景，以获取T类实例
	        if (_instance == null) //如果查找不到实例
	        {
				GameObject obj = new GameObject();//创建带SingleMono组件的单例游戏物体
				_instance = obj.AddComponent<T>();//添加T组件
	            obj.name = "(singleton) " + typeof(T).ToString();
	            DontDestroyOnLoad(obj); //不要销毁单例游戏物体
	        }
	    }
        return _instance;
	}
}
