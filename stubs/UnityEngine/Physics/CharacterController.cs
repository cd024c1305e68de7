// Stand-in for the engine's CharacterController: Move moves the transform by the motion as given. There is
// no collision (the level geometry is missing), so nothing stops it and it is never grounded.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;
        public float skinWidth = 0.08f;

        public bool isGrounded
        {
            get { return false; }
        }

        public void Move(Vector3 motion)
        {
            if (enabled)
            {
                transform.position = transform.position + motion;
            }
        }
    }
}
