/*
 * Starts a jump each time the component is enabled. It writes vertical speed, horizontal speed and
 * the up and down gravity curves into the shared Player state, and the second-jump variant also
 * turns gravity off.
 */
using UnityEngine;

public class PlayerJumpNew : MonoBehaviour {
	public float jumpSpeed;
	public float jumpHorizontalSpeed;
	public bool isMoveZWithPlayerForward;
	public AnimationCurve PlayerGravityCureDown;
	public AnimationCurve PlayerGravityCureUp;
	public bool IsSecondJump ;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		Player.Instance.isGround = false;
		// Jump values are applied only while jumpCount is at most 2; otherwise only isGround is
		// cleared.
		if(Player.Instance.jumpCount<=2){
		Player.Instance.curSpeedY = jumpSpeed;
			if(isMoveZWithPlayerForward){
				// With jumpHorizontalSpeed 3, jumpMoveZ is 3 facing right and -3 facing left.
				Player.Instance.jumpMoveZ = Player.Instance.isLookRight?jumpHorizontalSpeed:-jumpHorizontalSpeed;
			}else{
				Player.Instance.jumpMoveZ = jumpHorizontalSpeed;
			}
			if(IsSecondJump){
				Player.Instance.isGravity = false;
			}
			Player.Instance.gravityCureDown = PlayerGravityCureDown;
			Player.Instance.gravityCureUp = PlayerGravityCureUp;	
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
