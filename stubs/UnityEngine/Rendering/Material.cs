// Stand-in for the engine's Material: keeps the shader properties set on it by name. Nothing is drawn.
// "_Color" and "_TintColor" are the tint properties the game's shaders have; an unset color reads white.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

        public Vector2 mainTextureOffset;

        /// <summary>The renderer this material is the own copy of, or null for a shared asset.</summary>
        internal Renderer m_Owner;

        public Material()
        {
        }

        /// <summary>A copy of this material, as a renderer makes when its own instance is asked for.</summary>
        internal Material Copy(Renderer owner)
        {
            Material m = new Material();
            m.m_Owner = owner;
            m.name = name + " (Instance)";
            m.m_Colors = new Dictionary<string, Color>(m_Colors);
            m.m_Vectors = new Dictionary<string, Vector4>(m_Vectors);
            m.mainTextureOffset = mainTextureOffset;
            return m;
        }

        public bool HasProperty(string name)
        {
            return name == "_Color" || name == "_TintColor" || m_Colors.ContainsKey(name) || m_Vectors.ContainsKey(name);
        }

        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Vectors[name] = value;
        }
    }
}
