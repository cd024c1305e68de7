// Engine stand-in: Touch, the engine's record of one finger on the screen, as Input reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }
}
