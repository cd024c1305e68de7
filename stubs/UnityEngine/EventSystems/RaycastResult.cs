// Stand-in for the engine's RaycastResult: one UI object found under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
