// Stand-in for the engine's Rigidbody: it keeps its settings; there is no physics simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }
}
