// Stand-in for the engine's GraphicRaycaster: the component that lets a canvas take pointer events. There
// is no renderer, so it finds nothing; it is only added and looked up.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
