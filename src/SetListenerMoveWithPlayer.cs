using UnityEngine;

/// <summary>
/// 使监听器物体跟随监听者
/// </summary>
public class SetListenerMoveWithPlayer : MonoBehaviour
{
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (Player.Instance!=null)
	    {
	        // Copies position only, every frame, while a player exists.
	        transform.position = Player.Instance.curTransform.position;
	    }
	}
}
