// Stand-in for the engine's AnimatorUpdateMode: Normal advances an Animator on scaled time.
namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal
    }
}
