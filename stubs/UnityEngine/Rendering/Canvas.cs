// Stand-in for the engine's Canvas and CanvasGroup: they keep the sorting order and group alpha set on them;
// nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
