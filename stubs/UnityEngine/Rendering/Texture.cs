// Stand-in for the engine's Texture and Texture2D: blank assets (the art is missing), so 0 pixels wide.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width
        {
            get { return 0; }
        }
    }

    public class Texture2D : Texture
    {
    }
}
