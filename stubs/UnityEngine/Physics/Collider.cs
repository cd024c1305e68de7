// Stand-in for the engine's Collider and BoxCollider: they keep their settings; there is no physics
// simulation, so they never touch anything by themselves.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }
}
