// Stand-in for the engine's UI Toggle: keeps whether it is on.
namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
