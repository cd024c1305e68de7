// Stand-in for the engine's RaycastHit: what a raycast hit. Raycasts here hit nothing, so a hit is always
// empty.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider
        {
            get { return null; }
        }

        public Vector3 point
        {
            get { return default(Vector3); }
        }

        public Transform transform
        {
            get { return null; }
        }
    }
}
