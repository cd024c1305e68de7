// Stand-in for the engine's UI ToggleGroup: the enabled toggles that name it; one of them on turns the others off,
// and the one that is on can't be turned off.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal bool OnlyOneOn(Toggle toggle)
        {
            return toggle.isOn && m_Toggles.FindAll(t => t.isOn).Count == 1;
        }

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
