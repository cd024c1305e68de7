// The host's command loop: runs the engine's frames (1/30 s each, as fast as it can) and takes one typed command at
// a time: a tap on a button wired to a public method, a key held for a frame, a wait, the list of open panels, quit.
// Each command is followed by five seconds of frames, so the game settles before the next line is read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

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
                case "panels":
                    m_Out.WriteLine("panels: " + string.Join(", ", m_Open));
                    return true;
                case "quit":
                    return false;
                default:
                    m_Out.WriteLine("unknown command: " + words[0] + " (click, key, wait, panels, quit)");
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
