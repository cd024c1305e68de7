// Stand-in for the engine's UI RawImage: keeps the texture it would show.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
