// Engine stand-in: the data of a missing scene or prefab, the values that its scripts hold and a job reads, given to
// the object built from that asset in the step where its blanks are filled (Serialization). A prefab's data is the
// file "<path>.prefab.json" under Resources; a scene root's is given by the host's scene table. A node is a JSON
// object: each script's (or engine component's) class name with the values of its serialized fields (a script so
// named is added), and "children" with a node for each child by its path of names; "active" and "position" set the
// object's own state.
// A value is a number, string, enum name, array or record of these; a reference to an engine object or a script is
// the path of names of an object in the same asset, or "Resources/<path>" for an asset that Resources loads. What a
// node leaves out stays blank.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal sealed class AssetData
    {
        private static readonly string[] s_OwnKeys = { "children", "active", "position" };
        private static readonly Dictionary<string, Type> s_Scripts = new Dictionary<string, Type>();
        private readonly JsonElement m_Node;
        private readonly GameObject m_Root;

        private AssetData(JsonElement node, GameObject root)
        {
            m_Node = node;
            m_Root = root;
        }

        /// <summary>Gives go (made from a missing asset) the node's children and their state; its scripts are added
        /// by AddScripts, once the whole tree exists for their references.</summary>
        internal static void Build(GameObject go, string json)
        {
            Build(go, JsonDocument.Parse(json).RootElement.Clone(), go);
        }

        private static void Build(GameObject go, JsonElement node, GameObject root)
        {
            go.m_Data = new AssetData(node, root);
            JsonElement value;
            if (node.TryGetProperty("active", out value))
            {
                go.m_ActiveSelf = value.GetBoolean();
            }
            if (node.TryGetProperty("position", out value))
            {
                go.transform.m_LocalPosition = (Vector3)go.m_Data.Convert(value, typeof(Vector3), null);
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonProperty child in value.EnumerateObject())
                {
                    Build(go.transform.Find(child.Name).gameObject, child.Value, root);
                }
            }
        }

        /// <summary>Adds the scripts that the nodes of go's tree name, parents first.</summary>
        internal static void AddScripts(GameObject go)
        {
            if (go.m_Data != null)
            {
                foreach (JsonProperty entry in go.m_Data.m_Node.EnumerateObject())
                {
                    Type script = Array.IndexOf(s_OwnKeys, entry.Name) < 0 ? ScriptType(entry.Name) : null;
                    if (script != null && go.FindComponent(script) == null)
                    {
                        go.AddComponent(script);
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                AddScripts(child.gameObject);
            }
        }

        /// <summary>Sets the values that c's object's node holds for c's class.</summary>
        internal static void Apply(Component c)
        {
            AssetData data = c.gameObject.m_Data;
            JsonElement values;
            if (data != null && data.m_Node.TryGetProperty(c.GetType().Name, out values))
            {
                data.SetFields(c, values);
            }
        }

        /// <summary>The script of that class name, in whatever namespace (a plug-in's has one).</summary>
        private static Type ScriptType(string name)
        {
            Type script;
            if (s_Scripts.TryGetValue(name, out script))
            {
                return script;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t))
                    {
                        s_Scripts[name] = t;
                        return t;
                    }
                }
            }
            throw new ArgumentException("No script " + name + " for an asset's data");
        }

        private void SetFields(object target, JsonElement values)
        {
            foreach (JsonProperty value in values.EnumerateObject())
            {
                // An engine component's own values are its fields (the blanks' filling leaves those alone).
                FieldInfo field = Array.Find(Serialization.SerializedFields(target.GetType()), f => f.Name == value.Name)
                    ?? target.GetType().GetField(value.Name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field == null)
                {
                    throw new ArgumentException(target.GetType().Name + " has no serialized field " + value.Name);
                }
                field.SetValue(target, Convert(value.Value, field.FieldType, field.GetValue(target)));
            }
        }

        private object Convert(JsonElement value, Type t, object existing)
        {
            if (typeof(Object).IsAssignableFrom(t))
            {
                return Reference(value.GetString(), t);
            }
            if (t == typeof(string))
            {
                return value.GetString();
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, value.GetString());
            }
            if (t.IsPrimitive)
            {
                object plain = value.ValueKind == JsonValueKind.Number ? (object)value.GetDouble() : value.GetBoolean();
                return System.Convert.ChangeType(plain, t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray)
            {
                Array array = Array.CreateInstance(t.GetElementType(), value.GetArrayLength());
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Convert(value[i], t.GetElementType(), null), i);
                }
                return array;
            }
            object record = existing ?? Activator.CreateInstance(t, true);
            SetFields(record, value);
            return record;
        }

        /// <summary>The object at that path in the same asset, or its component of type t; a script that the object
        /// does not carry yet is added (its own node may give its values). A path "Resources/..." is an asset that
        /// Resources loads by the rest of the path.</summary>
        private object Reference(string path, Type t)
        {
            if (path.StartsWith("Resources/"))
            {
                return Resources.Load(path.Substring("Resources/".Length), t);
            }
            GameObject go = m_Root.transform.Find(path).gameObject;
            if (t == typeof(GameObject))
            {
                return go;
            }
            Component c = go.FindComponent(t);
            if (c == null && t.Assembly != Serialization.EngineAssembly)
            {
                c = go.AddComponent(t);
            }
            return c ?? go.GetComponent(t);
        }
    }
}
