/*
 * On enable, when the organ has animations, its animators play Open if the player is at the organ
 * position and isClose is set. They play Close if the player is not there and isClose is clear.
 * The switch sound plays unless the start animation already plays audio.
 */
using UnityEngine;

public class SetKaiGuanOpen : MonoBehaviour {
	public bool isClose;
	void OnEnable(){
		if(Player.Instance.organTf.isHaveAnima){
			if(Player.Instance.isOrganPosition){
				if(isClose){
					foreach(Animator auto in Player.Instance.organTf.organAnimas){
						auto.Play("Open");	
					}
				if(Player.Instance.organTf.isStartAnimaPlayAudio !=true)
					SoundManager.self.SetEffectAC(Player.Instance.organTf.kaiGuanAudio);
				}
			}else{
				if(!isClose){
					foreach(Animator auto in Player.Instance.organTf.organAnimas){
						auto.Play("Close");	
					}
				if(Player.Instance.organTf.isStartAnimaPlayAudio!=true)
				SoundManager.self.SetEffectAC(Player.Instance.organTf.kaiGuanAudio);
				}
						
			}
		}
	}
}
