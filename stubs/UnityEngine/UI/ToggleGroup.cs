// Stand-in for the engine's UI ToggleGroup: the enabled toggles that name it; one of them on turns the others off.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal void TurnOthersOff(Toggle toggle)
        {
            foreach (Toggle other in m_Toggles)
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }
    }
}
