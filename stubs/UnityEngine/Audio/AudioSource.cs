// Stand-in for the engine's AudioSource: there is no audio output; it keeps its clip, volume and whether it
// plays (from Play until Stop, while the source is active and enabled). One-shot sounds leave no state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_Playing;

        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying
        {
            get { return m_Playing && isActiveAndEnabled; }
        }

        public void Play()
        {
            m_Playing = clip != null;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
