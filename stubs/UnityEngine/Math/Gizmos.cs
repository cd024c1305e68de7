// Engine stand-in: Gizmos, the engine's editor scene-view drawing; nothing is drawn here, the calls are no-ops.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
