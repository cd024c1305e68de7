// Stand-in for the engine's UI Text: keeps the string it would show ("" when set to null).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
