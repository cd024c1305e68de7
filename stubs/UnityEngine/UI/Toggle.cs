// Stand-in for the engine's UI Toggle: keeps whether it is on; a click on it (through ExecuteEvents) switches it while
// it is active and enabled. Turned on, it turns the other toggles of its group off; the group keeps one on.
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
                if (m_Group != null && isActiveAndEnabled && !value && m_Group.OnlyOneOn(this))
                {
                    return;
                }
                m_IsOn = value;
                if (m_Group != null && isActiveAndEnabled && value)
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
            if (isActiveAndEnabled)
            {
                isOn = !isOn;
            }
        }
    }
}
