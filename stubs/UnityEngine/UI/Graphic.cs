// Stand-in for the engine's UI Graphic: the base of the drawn UI components; it keeps their tint color.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
