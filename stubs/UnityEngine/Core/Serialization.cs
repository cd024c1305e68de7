// Engine stand-in: what the engine's loader gives a script's serialized fields (public or [SerializeField], not
// static, not [NonSerialized]). Null arrays and lists become empty, null strings "", null [Serializable] class fields
// get an instance. On an object made from a missing asset (a scene root, a Resources placeholder, a clone of one),
// references to engine objects also get a blank placeholder (in nested [Serializable] data too), as the asset's
// references are missing art: a child named after the field carrying the component (one child and one component
// of a kind per name, whichever scripts name it), or a blank asset; an empty array of such references (or of
// [Serializable] records holding nothing else) gets ten blank ones. A field that holds a script gets the script on
// the object or above it, else a child carrying it, inactive for the game's own scripts (a sub-view its owner shows);
// a scene singleton (a script with a static field of its own type) stays null, as a prefab can't hold it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        private const int MaxDepth = 7;
        private const int MaxScriptChildren = 3;
        /// <summary>How many blank elements a missing asset's array of art gets: its length is missing too.</summary>
        private const int ArtArrayLength = 10;
        private static int s_ScriptDepth;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && (t.Assembly != EngineAssembly || !typeof(Object).IsAssignableFrom(t)); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainData(t);
        }

        /// <summary>A [Serializable] class or struct of the game's or the engine's value types.</summary>
        internal static bool IsPlainData(Type t)
        {
            if (t.IsValueType)
            {
                return t.Assembly == EngineAssembly || t.IsDefined(typeof(SerializableAttribute), false);
            }
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        internal static void InitFields(Component c, bool placeholders)
        {
            AssetData.Apply(c);
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                object value = f.GetValue(c);
                object filled = Init(f.FieldType, value, placeholders ? c : null, f.Name, 0);
                if (!ReferenceEquals(filled, value))
                {
                    f.SetValue(c, filled);
                }
            }
        }

        private static object Init(Type t, object value, Component owner, string name, int depth)
        {
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (owner != null && (value == null || !(Object)value))
                {
                    return Placeholder(owner, name, t);
                }
                return value;
            }
            if (t == typeof(string))
            {
                return value ?? "";
            }
            if (t.IsArray)
            {
                Type element = t.GetElementType();
                if (owner != null && (value == null || ((Array)value).Length == 0) && IsArt(element))
                {
                    Array art = Array.CreateInstance(element, ArtArrayLength);
                    for (int i = 0; i < ArtArrayLength; i++)
                    {
                        art.SetValue(typeof(Object).IsAssignableFrom(element) ? Placeholder(owner, name + i, element) : Init(element, null, owner, name + i, depth + 1), i);
                    }
                    return art;
                }
                if (value != null && depth < MaxDepth && !element.IsValueType && IsPlainData(element))
                {
                    // Each record of the array is a record of the asset, blanks and all.
                    Array records = (Array)value;
                    for (int i = 0; i < records.Length; i++)
                    {
                        records.SetValue(Init(element, records.GetValue(i), owner, name + i, depth + 1), i);
                    }
                }
                return value ?? Array.CreateInstance(element, 0);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return value ?? Activator.CreateInstance(t);
            }
            if (depth < MaxDepth && !t.IsPrimitive && !t.IsEnum && (t.Assembly != EngineAssembly || !t.IsValueType) && IsPlainData(t))
            {
                if (value == null)
                {
                    if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                    {
                        return null;
                    }
                    value = Activator.CreateInstance(t, true);
                }
                foreach (FieldInfo f in SerializedFields(t))
                {
                    object inner = f.GetValue(value);
                    object filled = Init(f.FieldType, inner, owner, f.Name, depth + 1);
                    if (!ReferenceEquals(filled, inner))
                    {
                        f.SetValue(value, filled);
                    }
                }
            }
            return value;
        }

        /// <summary>Engine objects and assets, and [Serializable] records of nothing else: what a missing asset's arrays
        /// of art hold.</summary>
        private static bool IsArt(Type t)
        {
            if (t.IsArray)
            {
                return IsArt(t.GetElementType());
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return !typeof(Component).IsAssignableFrom(t) || t.Assembly == EngineAssembly;
            }
            if (t.IsValueType || t.Assembly == EngineAssembly || !IsPlainData(t))
            {
                return false;
            }
            FieldInfo[] fields = SerializedFields(t);
            foreach (FieldInfo f in fields)
            {
                if (f.FieldType == t || !IsArt(f.FieldType))
                {
                    return false;
                }
            }
            return fields.Length > 0;
        }

        private static Object Placeholder(Component owner, string name, Type t)
        {
            if (t == typeof(GameObject))
            {
                return owner.transform.Find(name).gameObject;
            }
            if (typeof(Transform).IsAssignableFrom(t))
            {
                return owner.transform.Find(name);
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.Assembly == EngineAssembly)
                {
                    Type concrete = Concrete(t);
                    if (concrete == null)
                    {
                        return null;
                    }
                    GameObject child = owner.transform.Find(name).gameObject;
                    return child.FindComponent(concrete) ?? child.AddComponent(concrete);
                }
                if (t.IsAbstract || IsSceneSingleton(t))
                {
                    return null;
                }
                for (Transform p = owner.transform; p != null; p = p.parent)
                {
                    Component existing = p.gameObject.FindComponent(t);
                    if (existing != null)
                    {
                        return existing;
                    }
                }
                if (s_ScriptDepth >= MaxScriptChildren)
                {
                    return null;
                }
                s_ScriptDepth++;
                try
                {
                    GameObject child = Child(owner.gameObject, name);
                    // The game's own scripts (global namespace) are sub-views their owner shows; a plug-in's runs.
                    child.m_ActiveSelf = t.Namespace != null;
                    return child.AddComponent(t);
                }
                finally
                {
                    s_ScriptDepth--;
                }
            }
            if (t.IsAbstract || t == typeof(Object))
            {
                return null;
            }
            Object blank = (Object)Activator.CreateInstance(t, true);
            blank.name = name;
            return blank;
        }

        internal static Type Concrete(Type t)
        {
            if (!t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
            {
                return t;
            }
            foreach (Type candidate in EngineAssembly.GetTypes())
            {
                if (candidate.IsSubclassOf(t) && !candidate.IsAbstract && candidate.IsPublic)
                {
                    return candidate;
                }
            }
            return null;
        }

        private static bool IsSceneSingleton(Type t)
        {
            for (Type x = t; x != null && x.Assembly != EngineAssembly; x = x.BaseType)
            {
                foreach (FieldInfo f in x.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.IsAssignableFrom(t))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, parent.m_IsAsset, true);
            child.m_FromMissingAsset = true;
            child.transform.m_Parent = parent.transform;
            parent.transform.m_Children.Add(child.transform);
            return child;
        }

        /// <summary>Copies a serialized value for a clone: references inside the cloned tree point at the clone's
        /// objects, arrays, lists and [Serializable] data are copied, references outside stay.</summary>
        internal static object Copy(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Type t = value.GetType();
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return value;
            }
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(Copy(source.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, map, depth + 1));
                }
                return copy;
            }
            if (value is IDictionary && t.IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    copy[entry.Key] = entry.Value;
                }
                return copy;
            }
            if (depth < MaxDepth && (t.Assembly != EngineAssembly || !t.IsValueType) && IsPlainData(t))
            {
                object copy = t.IsValueType ? value : Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t))
                {
                    f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
