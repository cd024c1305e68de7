// Engine stand-in: Vector4, the engine's 4-component vector (shader vectors, lightmap tiling), a plain value.
namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static implicit operator Vector4(Vector3 v) => new Vector4 { x = v.x, y = v.y, z = v.z, w = 0f };
    }
}
