// The host's command loop: runs the engine's frames (1/30 s each, as fast as it can) and takes one typed command at
// a time: a tap on a button wired to a public method, a pointer click through the EventSystem on an object found by
// its path of names, an InputField's text, a key held for a frame, a wait, the texts on screen, the list of open
// panels, quit. Each command but texts and panels is followed by five seconds of frames, so the game settles before
// the next line is read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public class Session
    {
        public const int SettleFrames = 150;

        private readonly TextWriter m_Out;
        private readonly List<EnumUIType> m_Open = new List<EnumUIType>();

        public Session(TextWriter output)
        {
            m_Out = output;
        }

        /// <summary>The panels open now, in the order they opened.</summary>
        public IList<EnumUIType> OpenPanels
        {
            get { return m_Open; }
        }

        /// <summary>Runs frames, printing each panel as it opens or closes.</summary>
        public void Run(int frames)
        {
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Step(1);
                WatchPanels();
            }
        }

        private void WatchPanels()
        {
            foreach (EnumUIType type in Enum.GetValues(typeof(EnumUIType)))
            {
                if (type == EnumUIType.None)
                {
                    continue;
                }
                bool open = Singleton<UIManager>.mInstance.GetUIObject(type) != null;
                if (open && !m_Open.Contains(type))
                {
                    m_Open.Add(type);
                    m_Out.WriteLine("panel opened: " + type);
                }
                else if (!open && m_Open.Remove(type))
                {
                    m_Out.WriteLine("panel closed: " + type);
                }
            }
        }

        /// <summary>Carries out one command line; false when the game should end.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0])
            {
                case "click":
                    if (words.Length < 2 || !words[1].Contains("."))
                    {
                        m_Out.WriteLine("usage: click Class.Method [args]");
                        return true;
                    }
                    Click(words[1], words);
                    Run(SettleFrames);
                    return true;
                case "tap":
                    if (words.Length < 2)
                    {
                        m_Out.WriteLine("usage: tap PATH[#N]");
                        return true;
                    }
                    Tap(words[1]);
                    Run(SettleFrames);
                    return true;
                case "type":
                    if (words.Length < 2)
                    {
                        m_Out.WriteLine("usage: type PATH[#N] [TEXT]");
                        return true;
                    }
                    TypeText(words[1], string.Join(" ", words, 2, words.Length - 2));
                    Run(SettleFrames);
                    return true;
                case "key":
                    KeyCode key;
                    if (words.Length < 2 || !Enum.TryParse(words[1], out key))
                    {
                        m_Out.WriteLine("usage: key KeyCode");
                        return true;
                    }
                    Engine.PressKey(key);
                    Run(SettleFrames);
                    return true;
                case "wait":
                    float seconds;
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        m_Out.WriteLine("usage: wait SECONDS");
                        return true;
                    }
                    Run((int)Math.Round(seconds / Engine.FrameStep));
                    return true;
                case "texts":
                    foreach (Transform root in Roots())
                    {
                        foreach (Text text in root.GetComponentsInChildren<Text>())
                        {
                            if (text.isActiveAndEnabled && text.text.Length > 0)
                            {
                                m_Out.WriteLine(PathOf(text.transform) + ": " + text.text.Replace("\n", "\\n"));
                            }
                        }
                    }
                    return true;
                case "panels":
                    m_Out.WriteLine("panels: " + string.Join(", ", m_Open));
                    return true;
                case "quit":
                    return false;
                default:
                    m_Out.WriteLine("unknown command: " + words[0] + " (click, tap, type, key, wait, texts, panels, quit)");
                    return true;
            }
        }

        /// <summary>A tap on a button wired to a public method of the active component of that class.</summary>
        private void Click(string target, string[] words)
        {
            int dot = target.LastIndexOf('.');
            string className = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            Type type = typeof(GameManager).Assembly.GetType(className);
            Component component = type == null ? null : UnityEngine.Object.FindObjectOfType(type) as Component;
            if (component == null)
            {
                m_Out.WriteLine("no active " + className);
                return;
            }
            int given = words.Length - 2;
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name != methodName || parameters.Length < given)
                {
                    continue;
                }
                object[] args = new object[parameters.Length];
                bool fits = true;
                for (int i = 0; i < parameters.Length && fits; i++)
                {
                    if (i < given)
                    {
                        fits = TryParse(words[i + 2], parameters[i].ParameterType, out args[i]);
                    }
                    else if (parameters[i].HasDefaultValue)
                    {
                        args[i] = parameters[i].DefaultValue;
                    }
                    else
                    {
                        fits = false;
                    }
                }
                if (!fits)
                {
                    continue;
                }
                try
                {
                    method.Invoke(component, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
            m_Out.WriteLine("no public method " + target + " taking " + given + " argument(s)");
        }

        /// <summary>A pointer click as the EventSystem sends it: to the handlers on the object, else on the nearest
        /// object above it that has one.</summary>
        private void Tap(string target)
        {
            GameObject go = Find(target);
            if (go == null)
            {
                return;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (ExecuteEvents.Execute(t.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler))
                {
                    return;
                }
            }
            m_Out.WriteLine("nothing at " + target + " takes a tap");
        }

        /// <summary>Sets the text of the InputField on that object, as typing it would.</summary>
        private void TypeText(string target, string text)
        {
            GameObject go = Find(target);
            if (go == null)
            {
                return;
            }
            InputField[] fields = go.GetComponents<InputField>();
            if (fields.Length == 0)
            {
                m_Out.WriteLine("no InputField at " + target);
                return;
            }
            fields[0].text = text;
        }

        /// <summary>The active object whose path of names ends with the given one; "#N" picks the N-th (from 0) of
        /// several, in hierarchy order.</summary>
        private GameObject Find(string target)
        {
            int index = 0;
            int hash = target.LastIndexOf('#');
            if (hash >= 0 && int.TryParse(target.Substring(hash + 1), out index))
            {
                target = target.Substring(0, hash);
            }
            List<GameObject> found = new List<GameObject>();
            foreach (Transform root in Roots())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    string path = PathOf(t);
                    if (path == target || path.EndsWith("/" + target))
                    {
                        found.Add(t.gameObject);
                    }
                }
            }
            if (index < 0 || index >= found.Count)
            {
                m_Out.WriteLine("no active " + target + (found.Count > 0 ? " #" + index + " (" + found.Count + " found)" : ""));
                return null;
            }
            return found[index];
        }

        /// <summary>The active root objects of the loaded scenes, in the order they were made.</summary>
        private static List<Transform> Roots()
        {
            List<Transform> roots = new List<Transform>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                {
                    roots.Add(go.transform);
                }
            }
            return roots;
        }

        private static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        private static bool TryParse(string word, Type type, out object value)
        {
            value = null;
            try
            {
                value = type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
