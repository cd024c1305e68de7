// Stand-in for the engine's UI Toggle: keeps whether it is on; a click on it (through ExecuteEvents) switches it while
// it is active and enabled (in a group, a click on the one that is on leaves it on). Turned on, it turns the other
// toggles of its group off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private ToggleGroup m_Group;

        [SerializeField]
        private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                m_IsOn = value;
                if (value && m_Group != null)
                {
                    m_Group.TurnOthersOff(this);
                }
            }
        }

        private void OnEnable()
        {
            if (m_Group != null)
            {
                m_Group.m_Toggles.Add(this);
            }
        }

        private void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.m_Toggles.Remove(this);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && (m_Group == null || !m_IsOn))
            {
                isOn = !isOn;
            }
        }
    }
}
