// Engine stand-in: Instantiate. Clones a GameObject tree with its components' fields (scripts' serialized fields,
// built-in components' state); references inside the tree point at the clone. The clone's scripts wake once the
// whole tree exists, as a prefab instance does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, bool hasPose, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // Any object that is neither a GameObject nor a Component is copied with
                // MemberwiseClone here, which copies every field, serialized or not, and shares
                // each list or array the original holds; Unity's Instantiate copies only
                // serialized fields, copying serialized lists by value, and leaves other fields at
                // their initial values.
                Object asset = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (hasPose)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            if (root.activeInHierarchy)
            {
                Engine.HierarchyActiveChanged(root, true);
            }
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Transform from = source.transform;
            GameObject clone = new GameObject(source.name, false, from is RectTransform);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.m_ActiveSelf = source.m_ActiveSelf;
            clone.m_FromMissingAsset = source.m_FromMissingAsset;
            Transform to = clone.transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            map[source] = clone;
            map[from] = to;
            pairs.Add(new KeyValuePair<Component, Component>(from, to));
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
                Behaviour behaviour = c as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)copy).m_Enabled = behaviour.m_Enabled;
                }
            }
            foreach (Transform child in from.m_Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, pairs);
                childClone.transform.m_Parent = to;
                to.m_Children.Add(childClone.transform);
            }
            return clone;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            Type type = from.GetType();
            if (type.Assembly != Serialization.EngineAssembly)
            {
                foreach (FieldInfo f in Serialization.SerializedFields(type))
                {
                    f.SetValue(to, Serialization.Copy(f.GetValue(from), map, 0));
                }
                return;
            }
            for (Type t = type; t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, Serialization.Copy(f.GetValue(from), map, 0));
                }
            }
        }
    }
}
