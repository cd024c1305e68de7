// Engine stand-in: the engine's own loop, which the host (and the tests) drive. It keeps the scene's objects, calls
// the scripts' messages in the engine's order (Awake and OnEnable on activation, Start before the first Update,
// Update, coroutines, LateUpdate, end-of-frame coroutines, then destruction and scene loads at the end of the frame),
// and logs an exception thrown by a script with its stack, going on as the engine's console does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The fixed step of one frame, in seconds.</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Set by the host: gives the action that builds the roots of the named scene, or null for a scene
        /// that is not in the build.</summary>
        public static Func<string, Action> SceneBuilder;

        /// <summary>Where the console's lines go; the standard output when unset.</summary>
        public static Action<LogType, string> LogHandler;

        /// <summary>Set by the host (and the tests): Application.persistentDataPath.</summary>
        public static string PersistentDataPath;

        /// <summary>The folder that Resources.Load reads.</summary>
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static bool QuitRequested { get; private set; }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly List<SceneLoad> s_Loads = new List<SceneLoad>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static int s_Tick;

        private class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public int Frame;
        }

        private class SceneLoad
        {
            public Action Build;
            public AsyncOperation Operation;
            public int Frame;
        }

        /// <summary>Runs frames of the loop.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        /// <summary>Holds a key for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.s_Queued.Add(key);
        }

        /// <summary>Makes a scene root as the engine's loader makes it from the (missing) scene asset: the scripts get
        /// their serialized fields, with the values that the scene's data (a node of AssetData, or null) holds. The
        /// root is inactive until the caller activates it, so that every root of a scene exists before the first
        /// Awake.</summary>
        public static GameObject CreateSceneObject(string name, string data, params Type[] scripts)
        {
            GameObject go = new GameObject(name, false, true);
            go.m_FromMissingAsset = true;
            if (data != null)
            {
                AssetData.Build(go, data);
            }
            go.m_ActiveSelf = false;
            foreach (Type script in scripts)
            {
                go.AddComponent(script);
            }
            AssetData.AddScripts(go);
            return go;
        }

        /// <summary>Destroys every object without calling scripts and sets the clock, input, Resources and PlayerPrefs
        /// back to a fresh start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Routines.Clear();
            s_Destroys.Clear();
            s_Invokes.Clear();
            s_Loads.Clear();
            Resources.s_Loaded.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
            QuitRequested = false;
        }

        internal static void RequestQuit()
        {
            QuitRequested = true;
            PlayerPrefs.Save();
        }

        internal static void Write(LogType type, string message)
        {
            if (LogHandler != null)
            {
                LogHandler(type, message);
            }
            else
            {
                Console.WriteLine(message);
            }
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        /// <summary>The objects of the loaded scenes (and the objects made since), in the order they were made.</summary>
        public static List<GameObject> SceneObjects()
        {
            List<GameObject> live = new List<GameObject>(s_Objects.Count);
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed)
                {
                    live.Add(go);
                }
            }
            return live;
        }

        private static void RunFrame()
        {
            // Each frame hands Time the fixed FrameStep, however long the frame really took; Unity
            // advances its clock by the real time between frames.
            Time.Advance(FrameStep);
            Input.NextFrame();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Awoken && !mb.m_Started && mb.IsRunning && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, just before Update; Unity runs it zero
            // or more times per frame, once for each fixed timestep that has elapsed.
            RunMessage("FixedUpdate");
            RunMessage("Update");
            RunInvokes();
            RunRoutines(false);
            foreach (Component c in Components())
            {
                if (!(c is MonoBehaviour) && !c.m_Destroyed && c.IsRunning)
                {
                    try
                    {
                        c.OnEngineFrame();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            RunMessage("LateUpdate");
            RunRoutines(true);
            RunDestroys();
            RunLoads();
        }

        private static List<Component> Components()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject go in SceneObjects())
            {
                all.AddRange(go.m_Components);
            }
            return all;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (Component c in Components())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    all.Add(mb);
                }
            }
            return all;
        }

        private static void RunMessage(string message)
        {
            // Scripts receive each message in the order of SceneObjects and then of each object's
            // component list; Unity gives no fixed order across scripts unless a script execution
            // order is set.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Started && !mb.m_Destroyed && mb.IsRunning)
                {
                    Call(mb, message);
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!s_Methods.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                s_Methods[type] = methods;
            }
            MethodInfo found;
            if (!methods.TryGetValue(name, out found))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (found != null)
                    {
                        break;
                    }
                }
                methods[name] = found;
            }
            return found;
        }

        /// <summary>Calls a script's message if it has one; an IEnumerator it returns runs as a coroutine.</summary>
        private static bool Call(MonoBehaviour mb, string message)
        {
            MethodInfo method = FindMethod(mb.GetType(), message);
            if (method == null)
            {
                return false;
            }
            try
            {
                // Any message that returns an IEnumerator starts as a coroutine here, Update and
                // FixedUpdate included; Unity accepts Start as a coroutine but reports an error
                // for an update message declared as one.
                IEnumerator routine = method.Invoke(mb, null) as IEnumerator;
                if (routine != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static void Awaken(Component c)
        {
            if (c.m_Awoken || c.m_Destroyed)
            {
                return;
            }
            c.m_Awoken = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Call(mb, "Awake");
            }
            if (!c.m_Destroyed && c.IsRunning)
            {
                CallEnable(c);
            }
        }

        internal static void CallEnable(Component c)
        {
            if (c.m_EnabledCalled)
            {
                return;
            }
            c.m_EnabledCalled = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Call(mb, "OnEnable");
            }
        }

        internal static void CallDisable(Component c)
        {
            if (!c.m_EnabledCalled)
            {
                return;
            }
            c.m_EnabledCalled = false;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Call(mb, "OnDisable");
            }
        }

        /// <summary>Wakes or enables (or disables) the objects under go whose activeInHierarchy has changed.</summary>
        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (go.m_IsAsset || go.m_Destroyed)
            {
                return;
            }
            List<GameObject> affected = new List<GameObject>();
            CollectActiveSelf(go.transform, affected);
            foreach (GameObject g in affected)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (g.activeInHierarchy != active)
                    {
                        break;
                    }
                    if (active)
                    {
                        if (!c.m_Awoken)
                        {
                            Awaken(c);
                        }
                        else if (c.IsRunning)
                        {
                            CallEnable(c);
                        }
                    }
                    else
                    {
                        CallDisable(c);
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null)
                        {
                            mb.StopAllCoroutines();
                        }
                    }
                }
            }
        }

        private static void CollectActiveSelf(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform child in t.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    CollectActiveSelf(child, into);
                }
            }
        }

        internal static void StartRoutine(Coroutine c)
        {
            s_Routines.Add(c);
            Advance(c);
        }

        private static void Advance(Coroutine c)
        {
            object current;
            try
            {
                if (!c.m_Routine.MoveNext())
                {
                    Finish(c);
                    return;
                }
                current = c.m_Routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            if (c.m_Done)
            {
                return;
            }
            c.m_YieldFrame = Time.frameCount;
            c.m_YieldTick = s_Tick;
            c.m_Wait = current;
            WaitForSeconds seconds = current as WaitForSeconds;
            if (seconds != null)
            {
                c.m_ResumeTime = Time.time + seconds.m_Seconds;
            }
            IEnumerator nested = current as IEnumerator;
            if (nested != null)
            {
                c.m_Wait = c.m_Owner.StartCoroutine(nested);
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Owner.m_Coroutines.Remove(c);
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.m_YieldTick >= s_Tick)
            {
                return false;
            }
            if (c.m_Wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount <= c.m_YieldFrame)
            {
                return false;
            }
            if (c.m_Wait is WaitForSeconds)
            {
                return Time.time >= c.m_ResumeTime;
            }
            Coroutine child = c.m_Wait as Coroutine;
            if (child != null)
            {
                return child.m_Done;
            }
            AsyncOperation operation = c.m_Wait as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            CustomYieldInstruction custom = c.m_Wait as CustomYieldInstruction;
            if (custom != null)
            {
                return !custom.keepWaiting;
            }
            return true;
        }

        private static void RunRoutines(bool endOfFrame)
        {
            s_Tick++;
            foreach (Coroutine c in s_Routines.ToArray())
            {
                if (c.m_Done)
                {
                    continue;
                }
                if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                if (Ready(c, endOfFrame))
                {
                    Advance(c);
                }
            }
            s_Routines.RemoveAll(c => c.m_Done);
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
        {
            s_Invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + delay, Frame = Time.frameCount });
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in s_Invokes.ToArray())
            {
                if (invocation.Target.m_Destroyed)
                {
                    s_Invokes.Remove(invocation);
                    continue;
                }
                if (Time.frameCount <= invocation.Frame || Time.time < invocation.Time || !invocation.Target.gameObject.activeInHierarchy)
                {
                    continue;
                }
                s_Invokes.Remove(invocation);
                if (!Call(invocation.Target, invocation.Method))
                {
                    Debug.LogError("Trying to Invoke method: " + invocation.Target.GetType().Name + "." + invocation.Method + " couldn't be called.");
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in s_Destroys.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    s_Destroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    HierarchyActiveChanged(go, false);
                }
                List<GameObject> tree = new List<GameObject>();
                CollectAll(go.transform, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                }
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                CallDisable(component);
                DestroyComponent(component);
                component.m_GameObject.m_Components.Remove(component);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void CollectAll(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform child in t.m_Children.ToArray())
            {
                CollectAll(child, into);
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                if (mb.m_Awoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            c.m_Destroyed = true;
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            Action build = SceneBuilder == null ? null : SceneBuilder(name);
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            s_Loads.Add(new SceneLoad { Build = build, Operation = operation, Frame = Time.frameCount });
            return operation;
        }

        private static void RunLoads()
        {
            foreach (SceneLoad load in s_Loads.ToArray())
            {
                // A load never completes in the frame that requested it, only at the end of a
                // later frame, whatever the scene holds; Unity's asynchronous load takes as many
                // frames as the loading needs.
                if (load.Frame >= Time.frameCount)
                {
                    continue;
                }
                s_Loads.Remove(load);
                foreach (GameObject go in SceneObjects())
                {
                    if (go.transform.m_Parent == null && !go.m_DontDestroy && !go.m_Destroyed)
                    {
                        DestroyNow(go);
                    }
                }
                try
                {
                    load.Build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                load.Operation.m_IsDone = true;
            }
        }
    }
}
