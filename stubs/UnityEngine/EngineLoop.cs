// Stand-in for the Unity engine's player loop, coroutines, game time and scene loading. It calls the
// scripts' messages as the engine does (Awake, OnEnable, Start, Update, coroutines, LateUpdate, end of
// frame, OnDisable, OnDestroy, OnApplicationPause/Quit, OnTriggerEnter2D); it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: what the engine's player loop does, driven by the start.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool loadingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed && !g.IsPrefab).ToList();

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        /// <summary>Sends a message to a script, as the engine does: a missing method is skipped, an exception is printed.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[(type, method)] = m;
            }
            if (m == null) return null;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour b) b.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        static List<MonoBehaviour> Running() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && !b.destroyed).ToList();

        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            Physics2D.Step();
            foreach (MonoBehaviour b in Running())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Running())
                if (b.isActiveAndEnabled) Call(b, "Update");
            StepCoroutines(false);
            foreach (MonoBehaviour b in Running())
                if (b.isActiveAndEnabled) Call(b, "LateUpdate");
            StepCoroutines(true);
            DestroyPending();
            Time.frameCount++;
            // The engine's clock does not drift as a float sum would: the frames run times their fixed length.
            Time.time = (float)(Time.frameCount * (double)Time.deltaTime);
            if (SceneManagement.SceneManager.pending != null) SceneManagement.SceneManager.Load();
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (Coroutine c in b.coroutines.ToList())
                {
                    if (!b.coroutines.Contains(c) || !b.gameObject.activeInHierarchy) continue;
                    if (c.Ready(endOfFrame)) c.Step();
                    if (c.done) b.coroutines.Remove(c);
                }
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - Time.deltaTime / 2) Frame();
        }

        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g) DestroyTree(g);
                else if (o is Component c) DestroyComponent(c);
                else o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList()) DestroyTree(child.gameObject);
            bool active = g.activeInHierarchy;
            foreach (Component c in g.components.ToList()) DestroyComponent(c, active);
            g.transform.parentField?.children.Remove(g.transform);
            g.destroyed = true;
            objects.Remove(g);
        }

        static void DestroyComponent(Component c) => DestroyComponent(c, c.gameObject.activeInHierarchy);

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                if (b.awoken && active && b.enabled) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>Sends OnApplicationPause to every script, as the engine does when the app goes to the background and back.</summary>
        public static void SendPause(bool paused)
        {
            foreach (MonoBehaviour b in Running()) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Sends OnApplicationQuit to every script and writes PlayerPrefs.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Running()) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>The engine's scene load: new objects first, then Awake and OnEnable on the active ones, in creation order.</summary>
        internal static void BuildScene(Action build)
        {
            // This stub destroys every object still in the list when a scene loads. Unity keeps
            // objects marked DontDestroyOnLoad across a scene load.
            foreach (GameObject g in objects.ToList()) if (!g.destroyed) DestroyTree(g);
            pendingDestroy.Clear();
            int first = objects.Count;
            loadingScene = true;
            try { build(); }
            finally { loadingScene = false; }
            List<GameObject> created = objects.Skip(first).ToList();
            foreach (GameObject g in created)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Deserializer.Fill(b);
            foreach (GameObject g in created.Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Wake(b);
                    if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
                }
        }
    }

    /// <summary>What the engine's scene file gives a script's serialized fields that the scene left empty.</summary>
    public static class Deserializer
    {
        /// <summary>Fills the script's empty serialized fields; blank engine objects go under the given parent (else the script's own object).</summary>
        public static void Fill(MonoBehaviour owner, Transform under = null)
        {
            for (Type type = owner.GetType(); type != null && type.Namespace != "UnityEngine"; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    if (f.GetValue(owner) == null) f.SetValue(owner, Blank(f.FieldType, f.Name, under ?? owner.transform));
                }
        }

        /// <summary>A blank engine object, an empty array or list, an empty string, or a new serializable value.</summary>
        static object Blank(Type t, string name, Transform under)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.Assembly != typeof(Object).Assembly)
                return t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t)
                    ? Activator.CreateInstance(t) : null;
            if (t == typeof(GameObject) || t.IsAbstract) return null;
            if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject blank = new GameObject(name);
                blank.transform.SetParent(under, false);
                // A button comes with the image it tints, as a new one does in the editor.
                if (typeof(UI.Selectable).IsAssignableFrom(t)) blank.AddComponent<UI.Image>();
                return t == typeof(Transform) ? blank.transform : blank.AddComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Activator.CreateInstance(t, true);
            return null;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float wakeTime;
        bool waitEndOfFrame;
        Coroutine waitFor;
        int steppedFrame = -1;
        internal bool done;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        internal bool Ready(bool endOfFrame)
        {
            if (done || steppedFrame == Time.frameCount && !(endOfFrame && waitEndOfFrame)) return false;
            if (waitFor != null) return waitFor.done;
            return waitEndOfFrame ? endOfFrame : !endOfFrame && Time.time >= wakeTime - 0.0001f;
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            waitEndOfFrame = false;
            waitFor = null;
            while (stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { EngineLoop.Report(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                switch (stack.Peek().Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: wakeTime = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: waitEndOfFrame = true; return;
                    case Coroutine c: waitFor = c; return;
                    default: wakeTime = 0; return;
                }
            }
            done = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Time.deltaTime is fixed at 0.1 seconds in this stub, so each frame advances game time by
        /// exactly that much; in Unity, deltaTime is the measured length of the last frame and
        /// varies from frame to frame.
        /// </summary>
        public static float deltaTime = 0.1f;
        public static float time;
        public static int frameCount;
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation : UnityEngine.YieldInstruction
    {
        public bool isDone;
    }

    public static class SceneManager
    {
        static readonly System.Collections.Generic.Dictionary<string, System.Action> scenes = new System.Collections.Generic.Dictionary<string, System.Action>();
        internal static string pending;
        static AsyncOperation operation;
        /// <summary>Stand-in only: the name of the scene loaded last.</summary>
        public static string loadedScene;

        /// <summary>Stand-in only: the start registers the code that builds each scene.</summary>
        public static void Register(string name, System.Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            pending = name;
            // This stub builds the scene at once, inside the call. Unity's LoadScene does not load
            // immediately: the new scene finishes loading in the next frame.
            Load();
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = name;
            return operation = new AsyncOperation();
        }

        internal static void Load()
        {
            string name = pending;
            pending = null;
            UnityEngine.EngineLoop.BuildScene(scenes[name]);
            loadedScene = name;
            if (operation != null) operation.isDone = true;
        }
    }
}
