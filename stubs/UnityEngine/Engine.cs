// Stand-in for the Unity player loop and its static services (Time, Input, Random, Debug,
// Application, PlayerPrefs, SceneManager). EngineHost is for the host only: it steps frames,
// feeds input, clicks buttons, registers scenes and resets everything for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double time)> s_invokes = new List<(MonoBehaviour, string, double)>();
        static List<Action> s_nextFrame = new List<Action>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> s_mouse = new HashSet<int>();
        internal static int s_frame;
        internal static double s_time;   // Time.time, kept in double so waits end on the frame they should

        /// <summary>Host: runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
        public static void Frame(float deltaTime)
        {
            s_frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            s_time += Time.deltaTime;
            List<Action> due = s_nextFrame;
            s_nextFrame = new List<Action>();
            foreach (Action action in due) Call(action);
            List<Behaviour> live = SceneObjects().SelectMany(g => g.m_components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
                if (b.isActiveAndEnabled && !b.m_started)
                {
                    b.m_started = true;
                    // A Start declared as IEnumerator is only called here and its enumerator is
                    // dropped, so its body never runs; Unity runs such a Start as a coroutine.
                    SendMessage(b, "Start");
                }
            foreach (Behaviour b in live)
                if (b.isActiveAndEnabled && b.m_started) SendMessage(b, "Update");
            foreach (var invoke in s_invokes.ToArray())
                if (s_time >= invoke.time && s_invokes.Remove(invoke) && invoke.owner)
                    SendMessage(invoke.owner, invoke.method);
            foreach (Coroutine co in s_coroutines.ToArray()) Step(co);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            s_keys.Clear();
            s_mouse.Clear();
            foreach (Object obj in s_destroyQueue.ToArray()) DestroyNow(obj);
            s_destroyQueue.Clear();
        }

        /// <summary>Host: Debug.isDebugBuild; true, as in the editor, until the host says otherwise.</summary>
        public static bool DebugBuild = true;

        /// <summary>Host: a key or mouse button goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) => s_keys.Add(key);
        public static void PressMouse(int button) => s_mouse.Add(button);

        /// <summary>Host: a click reaches the button only while it is active, enabled and interactable.</summary>
        public static bool Click(UI.Button button)
        {
            if (!button || !button.isActiveAndEnabled || !button.interactable) return false;
            Call(button.onClick.Invoke);
            return true;
        }

        /// <summary>Host: a scene that SceneManager.LoadScene can load by name.</summary>
        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

        /// <summary>Host: runs an action at the start of the next frame (the SDK stand-ins' callbacks).</summary>
        public static void RunNextFrame(Action action) => s_nextFrame.Add(action);

        /// <summary>Host: forgets the scene, timers, input and settings, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in SceneObjects().ToList())
            {
                g.m_destroyed = true;
                g.m_components.ForEach(c => c.m_destroyed = true);
            }
            s_roots.Clear();
            s_destroyQueue.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_nextFrame.Clear();
            s_scenes.Clear();
            s_keys.Clear();
            s_mouse.Clear();
            s_time = Time.deltaTime = 0;
            Time.timeScale = 1;
            DebugBuild = true;
            PlayerPrefs.s_values = null;
            DG.Tweening.DOTween.s_tweens.Clear();
            HedgehogTeam.EasyTouch.EasyTouch.ResetState();
            PathologicalGames.PoolManager.Pools.m_pools.Clear();
        }

        internal static IEnumerable<GameObject> SceneObjects() => s_roots.ToArray().SelectMany(r => r.Tree());

        /// <summary>Awake, OnEnable and OnDisable for a tree whose activity may have changed.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in go.Tree())
                foreach (Behaviour b in g.m_components.OfType<Behaviour>().ToArray())
                {
                    if (b.m_destroyed) continue;
                    bool active = g.activeInHierarchy;
                    if (active && !b.m_awoken)
                    {
                        b.m_awoken = true;
                        SendMessage(b, "Awake");
                    }
                    bool enable = active && b.enabled;
                    if (enable == b.m_enableState) continue;
                    b.m_enableState = enable;
                    SendMessage(b, enable ? "OnEnable" : "OnDisable");
                }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj && !s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.m_activeSelf = false;
                Refresh(go);
                foreach (GameObject g in go.Tree().ToList())
                    foreach (Component c in g.m_components)
                    {
                        if (c is Behaviour b && b.m_awoken) SendMessage(b, "OnDestroy");
                        c.m_destroyed = true;
                    }
                go.transform.SetParent(null, false);
                s_roots.Remove(go);
                foreach (GameObject g in go.Tree()) g.m_destroyed = true;
            }
            else if (obj is Component comp)
            {
                if (comp is Behaviour b) { b.enabled = false; if (b.m_awoken) SendMessage(b, "OnDestroy"); }
                comp.gameObject.m_components.Remove(comp);
                comp.m_destroyed = true;
            }
            else obj.m_destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            if (!s_scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject root in s_roots.ToArray())
                if (!root.m_keepOnLoad) DestroyNow(root);
            build();
        }

        /// <summary>A message (Awake, Start, Update…) is a method of that name at any level of the script's type.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (s_messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_messages[(type, name)] = found;
        }

        static object SendMessage(Behaviour target, string name)
        {
            MethodInfo method = FindMessage(target.GetType(), name);
            if (method == null) return null;
            try { return method.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) => s_invokes.Add((owner, method, s_time + time));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_owner = owner, m_routine = routine };
            s_coroutines.Add(co);
            co.m_resumeFrame = s_frame;
            Step(co);
            return co;
        }

        /// <summary>Runs a coroutine until its next yield that is not over yet.</summary>
        static void Step(Coroutine co)
        {
            while (true)
            {
                if (!co.m_owner || !co.m_owner.gameObject.activeInHierarchy) { Finish(co); return; }
                if (s_frame < co.m_resumeFrame || s_time < co.m_resumeTime
                    || co.m_waitFor is AsyncOperation op && !op.isDone) return;
                co.m_waitFor = null;
                bool more;
                try { more = co.m_routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more) { Finish(co); return; }
                switch (co.m_routine.Current)
                {
                    case WaitForSeconds wait: co.m_resumeTime = s_time + wait.m_seconds; co.m_resumeFrame = s_frame + 1; break;
                    case YieldInstruction instruction: co.m_waitFor = instruction; break;
                    default: co.m_resumeFrame = s_frame + 1; break;
                }
            }
        }

        static void Finish(Coroutine co) => s_coroutines.Remove(co);
    }

    public class YieldInstruction { }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal YieldInstruction m_waitFor;
        internal int m_resumeFrame;
        internal double m_resumeTime;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) => m_seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        volatile bool m_isDone;
        public bool isDone { get => m_isDone; internal set => m_isDone = value; }
    }

    public static class Time
    {
        public static float time => (float)EngineHost.s_time;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.s_keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => EngineHost.s_mouse.Contains(button);
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these two keys exist here, unlike Unity's full KeyCode set.
        /// </summary>
        A, D,
    }

    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => max > min ? s_random.Next(min, max) : min;

        /// <summary>max included.</summary>
        public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static bool isDebugBuild => EngineHost.DebugBuild;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        /// <summary>
        /// Warnings and errors go to standard output like Log, with no level marking; Unity tags
        /// them as warnings or errors in its log.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
        /// <summary>
        /// Only the exception's type and message are printed here; Unity's Debug.LogException also
        /// logs the stack trace.
        /// </summary>
        public static void LogException(Exception exception) => Console.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }

    public static class Application
    {
        /// <summary>The PERSISTENT_DATA_PATH setting, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity reads no environment variable for this path and builds it from the company
                // and product names; here the fallback folder is always named Game.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Kept as key=value lines in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values => s_values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every SetString rewrites the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The old scene is destroyed and the new one built during this call; Unity completes
        /// LoadScene in the next frame, so old objects still exist until then.
        /// </summary>
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
    }
}

namespace UnityEngine.Video
{
    /// <summary>Unused by the scripts; only imported.</summary>
    public class VideoPlayer : Behaviour { }
}
