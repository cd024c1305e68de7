using UnityEngine;

/// <summary>
/// 探头类
/// </summary>
public class Probe : MonoBehaviour
{
	/// <summary>
	/// 当前变换组件
	/// </summary>
	private Transform thisTF;
	// Use this for initialization
	void Start()
	{
		thisTF = transform;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Player.Instance)
		{
			//探头跟随
			thisTF.rotation = Quaternion.LookRotation(new Vector3(Player.Instance.curTransform.position.x - thisTF.position.x , 0 , Player.Instance.curTransform.position .z- thisTF.position .z));
		}
	}
}
