/*
 * Plays organAudio as an effect on the first Update after enable, then again each time the clip's
 * length has elapsed.
 */
using UnityEngine;

public class SetOrganAudioLoop : MonoBehaviour
{
  public AudioClip organAudio;
  float audioLength;
  float temp;


  void Awake()
  {
    audioLength = organAudio.length;
  }
  void OnEnable()
  {
    temp = 0;
  }

  void Update()
  {
    if (temp <= 0)
    {
      SoundManager.self.SetEffectAC(organAudio);
      temp = audioLength;
    }
    else
    {
      temp -= Time.deltaTime;
    }
  }
}
