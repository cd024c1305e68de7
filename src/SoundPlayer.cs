using UnityEngine;

/// <summary>
/// Plays its clip once through SoundManager on each enable, as speech or effect by audioType; a
/// null clip does nothing.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	public AudioType audioType;
	public AudioClip ac;
	 
	void OnEnable () {

		if(ac==null)
			return ;

		switch (audioType) {
		case AudioType.Speak:
				SoundManager.self.SetPlaySpeakAC(ac);
			break;
		case AudioType.Effect:
				SoundManager.self.SetEffectAC(ac);
			break;
		default:
			
			Debug.Log("记得选择audioType");
			break;
		}
	}
}
