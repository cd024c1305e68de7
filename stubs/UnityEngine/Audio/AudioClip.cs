// Stand-in for the engine's AudioClip: a blank asset (the sound is missing), 0 seconds long.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }
}
