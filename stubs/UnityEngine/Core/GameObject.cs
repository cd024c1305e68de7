// Engine stand-in: GameObject, a named node that holds a Transform and components, with activation, tags and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;
        internal bool m_IsAsset;
        /// <summary>Made from a missing asset (a scene root, a Resources placeholder or a clone of one): scripts
        /// added to it get placeholders for their serialized references, as the engine's loader would.</summary>
        internal bool m_FromMissingAsset;
        /// <summary>The missing asset's data for this object (its scripts' values), if the asset has any.</summary>
        internal AssetData m_Data;
        private string m_Tag = "Untagged";

        /// <summary>
        /// Layer is a plain field, so any int is kept; Unity's layer setter accepts only 0 to 31
        /// and logs an error otherwise.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            Engine.Register(this);
        }

        internal GameObject(string name, bool isAsset, bool rect)
        {
            this.name = name;
            m_IsAsset = isAsset;
            m_Transform = rect ? new RectTransform() : new Transform();
            Attach(m_Transform);
            if (!isAsset)
            {
                Engine.Register(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, whereas Unity throws for a tag that is not defined in the
            // project's tag list.
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset)
                {
                    return false;
                }
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
            {
                Engine.HierarchyActiveChanged(this, after);
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    m_Transform.ReplaceWithRect();
                }
                return m_Transform;
            }
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (FindComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Serialization.InitFields(c, m_FromMissingAsset);
            if (!m_IsAsset && activeInHierarchy)
            {
                Engine.Awaken(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c.Alive && c is T)
                {
                    return (T)(object)c;
                }
            }
            // When nothing matches, Unity returns null, but here an object from a missing asset
            // may get a blank component added and returned through MissingArt.
            return (T)(object)MissingArt(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c.Alive && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public Component GetComponent(Type type)
        {
            return FindComponent(type) ?? MissingArt(type);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (c.Alive && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>An object from a missing asset carried the components its scripts ask for: asked for an engine
        /// component it lacks, it gets a blank one (missing art), as it gets blank children for the paths its scripts
        /// find; a blank one, carrying no script yet (a prefab's placeholder or its instance), gets the script asked
        /// for. Once it carries a script it answers as it is.</summary>
        private Component MissingArt(Type type)
        {
            if (!m_FromMissingAsset || !type.IsSubclassOf(typeof(Component)))
            {
                return null;
            }
            if (type.Assembly == Serialization.EngineAssembly)
            {
                Type concrete = Serialization.Concrete(type);
                return concrete == null ? null : AddComponent(concrete);
            }
            foreach (Component c in m_Components)
            {
                if (c.GetType().Assembly != Serialization.EngineAssembly)
                {
                    return null;
                }
            }
            return type.IsAbstract ? null : AddComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(m_Transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            GameObject go = t.gameObject;
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (c.Alive && c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                Collect(child, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        /// <summary>Finds an active GameObject by name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                // Only the object's own name is compared, so a name containing '/' never walks the
                // hierarchy as a path, as it does in Unity.
                if (go.activeInHierarchy && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
