// Stand-in for the engine's Renderer and its MeshRenderer, SkinnedMeshRenderer and TrailRenderer kinds: it
// keeps its materials, sorting order and lightmap settings; nothing is drawn. As in the engine, material and
// materials give this renderer its own copies of its materials (made once, on first read), while
// sharedMaterial(s) give the materials as assigned.
namespace UnityEngine
{
    public class Renderer : Component
    {
        // A renderer from missing art has one blank material. The array is never changed in place.
        private Material[] m_Materials = new Material[] { new Material() };

        public bool enabled = true;
        public int sortingOrder;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4 { x = 1f, y = 1f };

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new Material[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        public Material material
        {
            get
            {
                Material[] own = materials;
                return own.Length > 0 ? own[0] : null;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                Material[] own = (Material[])m_Materials.Clone();
                for (int i = 0; i < own.Length; i++)
                {
                    if (own[i] != null && own[i].m_Owner != this)
                    {
                        own[i] = own[i].Copy(this);
                    }
                }
                m_Materials = own;
                return (Material[])own.Clone();
            }
            set { sharedMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }
}
