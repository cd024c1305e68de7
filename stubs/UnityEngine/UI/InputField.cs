// Stand-in for the engine's UI InputField: keeps the typed text ("" when set to null).
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
