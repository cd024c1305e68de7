// Stand-in for the skeletal-animation runtime's (Spine's) SkeletonAnimation component: it keeps the name of the
// animation set on it. Nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName { get; set; }
    }
}
