// Stand-in for the engine's PointerEventData: where the pointer is and what it is over.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
