/*
 * Each Play resets the engine and the game's static fields, points persistent data at its own
 * folder, collects engine log lines, and drives frames and commands through a Session. Statics
 * snapshots those static fields once and restores copies of them before each start. The
 * constructor calls Start, Restart quits and starts again on the same folder, and Dispose resets
 * the engine and deletes the folder. This state is process-wide, so the assembly attribute turns
 * off parallel test runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One run of the game as the host starts it: a fresh engine, a fresh PlayerPrefs folder, the boot scene from the
    /// host's table, and the host's command session for taps and keys. Static state of the game's classes is set back
    /// to what it was before the first run, as a new process would have it.
    /// </summary>
    public sealed class Play : IDisposable
    {
        /// <summary>
        /// Defaults to a new unique temp folder per run; Dispose deletes it, including a folder
        /// passed in.
        /// </summary>
        public readonly string DataFolder;
        /// <summary>
        /// Every engine log line, formatted as type, colon, message; Exceptions filters this list
        /// by prefix.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        public readonly StringWriter Output = new StringWriter();
        public Session Session { get; private set; }

        public Play(bool boot = true, string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Start(boot);
        }

        private void Start(bool boot)
        {
            // The resets come first, and the path and log handler are set after them so each run
            // gets its own values.
            Engine.Reset();
            Statics.Reset();
            Engine.PersistentDataPath = DataFolder;
            Engine.LogHandler = (type, message) => Log.Add(type + ": " + message);
            Scenes.Loaded = null;
            Session = new Session(Output);
            if (boot)
            {
                Scenes.Start();
                // Runs three times the session's settle count of frames so the boot scene can
                // reach its first screen before a test acts.
                Session.Run(Session.SettleFrames * 3);
            }
        }

        /// <summary>Quits as the host does (PlayerPrefs written) and starts the game again on the same folder.</summary>
        public void Restart()
        {
            // Quit comes first so saved data reaches the folder before Start resets everything and
            // boots again on the same DataFolder.
            Application.Quit();
            Start(true);
        }

        public void Do(string command)
        {
            Session.Execute(command);
        }

        public void Frames(int frames)
        {
            Session.Run(frames);
        }

        public static UIManager UI
        {
            get { return Singleton<UIManager>.mInstance; }
        }

        public static bool IsOpen(EnumUIType type)
        {
            return UI.GetUIObject(type) != null;
        }

        public static T Panel<T>(EnumUIType type) where T : Component
        {
            GameObject go = UI.GetUIObject(type);
            // Null when the panel is closed, and also when it has no T component.
            return go == null ? null : go.GetComponent<T>();
        }

        public IEnumerable<string> Exceptions
        {
            // Matches lines whose log type printed as Exception at the start.
            get { return Log.Where(line => line.StartsWith("Exception")); }
        }

        public void Dispose()
        {
            // The engine is reset here as well as in Start, so nothing from this run lingers after
            // the test.
            Engine.Reset();
            Engine.LogHandler = null;
            if (Directory.Exists(DataFolder))
            {
                Directory.Delete(DataFolder, true);
            }
        }
    }

    /// <summary>Keeps the first values of the game's and plug-ins' static fields and puts them back before each run.</summary>
    internal static class Statics
    {
        /// <summary>
        /// Captured once, on first use of Statics, so these are the values from before any run;
        /// every Reset restores from this list.
        /// </summary>
        private static readonly List<KeyValuePair<FieldInfo, object>> s_First = Capture();

        private static List<KeyValuePair<FieldInfo, object>> Capture()
        {
            List<Type> types = new List<Type>();
            foreach (Assembly assembly in new[] { typeof(GameManager).Assembly, typeof(DG.Tweening.Tween).Assembly })
            {
                foreach (Type t in assembly.GetTypes())
                {
                    // Static fields of an open generic type cannot be read, so only non-generic or
                    // closed types are kept.
                    if (!t.ContainsGenericParameters)
                    {
                        types.Add(t);
                    }
                    // Closed generic bases are added too, for example Singleton<UIManager> under a
                    // derived class, because their statics live on the closed type and not on the
                    // derived class.
                    for (Type b = t.BaseType; b != null; b = b.BaseType)
                    {
                        if (b.IsGenericType && !b.ContainsGenericParameters && !types.Contains(b))
                        {
                            types.Add(b);
                        }
                    }
                }
            }
            // These closed Singleton types are added even if no scanned class derives from them,
            // since Play.UI reads the instance from Singleton<UIManager> statics.
            foreach (Type t in new[] { typeof(UIManager), typeof(Version), typeof(LoadXml), typeof(GoodManager), typeof(XmlObjects) })
            {
                Type closed = typeof(Singleton<>).MakeGenericType(t);
                if (!types.Contains(closed))
                {
                    types.Add(closed);
                }
            }
            List<KeyValuePair<FieldInfo, object>> first = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in types)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Const and readonly fields are skipped; const cannot be set, and init-only
                    // fields keep what their initializer made.
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        first.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
                    }
                }
            }
            return first;
        }

        /// <summary>
        /// Copies one level deep. Arrays are cloned, and generic lists and dictionaries are copied
        /// into a new instance of the same type. Their elements are shared, and any other value,
        /// null included, is returned as is.
        /// </summary>
        private static object Copy(object value)
        {
            if (value is Array)
            {
                return ((Array)value).Clone();
            }
            if ((value is IList || value is IDictionary) && value.GetType().IsGenericType)
            {
                object copy = Activator.CreateInstance(value.GetType());
                if (value is IList)
                {
                    foreach (object item in (IList)value)
                    {
                        ((IList)copy).Add(item);
                    }
                }
                else
                {
                    foreach (DictionaryEntry entry in (IDictionary)value)
                    {
                        ((IDictionary)copy)[entry.Key] = entry.Value;
                    }
                }
                return copy;
            }
            return value;
        }

        public static void Reset()
        {
            foreach (KeyValuePair<FieldInfo, object> field in s_First)
            {
                // Copying again on restore keeps s_First untouched when the game changes the
                // restored collection, so each later Reset still starts from the first values.
                field.Key.SetValue(null, Copy(field.Value));
            }
        }
    }
}
