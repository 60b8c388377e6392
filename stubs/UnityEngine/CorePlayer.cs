// Stands in for the Unity engine: the player's frame loop, the scene, the message dispatch and scene
// loading. host/ and the tests drive it: Player.Start(builder, levelCount), Player.Step(), Player.Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static Action<int> sceneBuilder;
        static int pendingLevel = -1;
        static AsyncOperation pendingOperation;
        internal static bool building;

        /// <summary>Length of one frame in seconds.</summary>
        public static float step = 0.02f;
        /// <summary>Every line Debug.Log and its kin, OpenURL and scene loads printed.</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>Exceptions thrown by the scripts (logged, as the engine does, and kept).</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Where printed lines go (the host writes them to standard output).</summary>
        public static Action<string> output = delegate { };
        /// <summary>Names of the scenes by build index (Application.loadedLevelName).</summary>
        public static string[] sceneNames = new string[0];

        /// <summary>Resets the engine and loads scene 0 through the builder.</summary>
        public static void Start(Action<int> builder, int levelCount, string prefsFile)
        {
            foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            scene.Clear(); routines.Clear(); invocations.Clear(); pendingDestroys.Clear(); toStart.Clear();
            pendingLevel = -1; pendingOperation = null;
            log.Clear(); errors.Clear();
            sceneBuilder = builder;
            Application.levelCount = levelCount;
            Time.Reset();
            Random.Reset();
            Input.Reset();
            PlayerPrefs.Open(prefsFile);
            LoadScene(0);
        }

        public static void Print(string line)
        {
            log.Add(line);
            output(line);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            errors.Add(e);
            Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Makes a prefab: the object and its children leave the scene (not updated, not found).</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in go.Tree(true)) { g.inScene = false; scene.Remove(g); }
            return go;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(go => !go.destroyed).ToArray(); }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static void Reparented(GameObject go)
        {
            if (go.transform.parent != null && !go.transform.parent.gameObject.inScene && go.inScene) Prefab(go);
            RefreshActive(go);
        }

        // Sends Awake/OnEnable or OnDisable to the objects of the tree whose liveness changed.
        internal static void RefreshActive(GameObject root)
        {
            if (building) return;
            foreach (GameObject go in root.Tree(true).ToArray())
            {
                bool now = go.IsLive;
                if (now == go.live) continue;
                if (!now) { Disable(go); continue; }
                go.live = true;
                foreach (Component c in go.components.ToArray()) if (c.IsAlive) Wake(c);
            }
        }

        // OnDisable to the object's enabled behaviours, whose coroutines end.
        static void Disable(GameObject go)
        {
            if (!go.live) return;
            go.live = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.IsAlive || !c.awoken) continue;
                if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
                if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c);
            }
        }

        internal static void Wake(Component c)
        {
            c.owner.live = true;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c is MonoBehaviour) toStart.Add((MonoBehaviour)c);
            }
            if (c.IsAlive && c is Behaviour && ((Behaviour)c).enabled && c.owner.IsLive) Send(c, "OnEnable");
        }

        internal static void StopRoutines(MonoBehaviour b)
        {
            foreach (Routine r in routines.Where(r => r.owner == (object)b).ToArray()) { r.finished = true; routines.Remove(r); }
        }

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).ToArray();
                if (found.Length > 0) m = found[0];
            }
            methods[key] = m;
            return m;
        }

        // Calls the method of that name declared lowest in the class's hierarchy; null when there is none.
        internal static object Invoke(Component c, string name, object arg, bool withArg)
        {
            MethodInfo m = Find(c.GetType(), name, withArg);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { withArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try { return m.Invoke(c, args); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static bool Send(Component c, string name) { return Send(c, name, null, false); }

        // A message: calls the method, and runs it as a coroutine when it returns IEnumerator.
        internal static bool Send(Component c, string name, object arg, bool withArg)
        {
            if (Find(c.GetType(), name, withArg) == null) return false;
            object result = Invoke(c, name, arg, withArg);
            if (result is IEnumerator && c is MonoBehaviour && c.IsAlive) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result, name);
            return true;
        }

        static IEnumerable<MonoBehaviour> Active()
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.IsLive) continue;
                foreach (Component c in go.components.ToArray())
                {
                    var b = c as MonoBehaviour;
                    if (b != null && b.IsAlive && b.enabled && b.awoken && go.IsLive) yield return b;
                }
            }
        }

        /// <summary>Runs one frame: input, Start, Update, coroutines and invokes, LateUpdate, OnGUI, end of frame.</summary>
        public static void Step()
        {
            // Each frame moves the clock by the fixed step, unlike Unity, where frame length
            // follows real time, and no FixedUpdate or physics step runs here, which Unity runs
            // ahead of Update.
            Time.Advance(step);
            Input.BeginFrame();
            foreach (MonoBehaviour b in toStart.ToArray())
            {
                if (!b.IsAlive || !b.enabled || !b.owner.IsLive) continue;
                toStart.Remove(b);
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Active()) if (b.IsAlive && b.enabled && b.started) Send(b, "Update");
            foreach (Routine r in routines.ToArray()) if (r.Ready(false)) r.Step();
            foreach (Invocation i in invocations.ToArray())
            {
                if (Time.time < i.time || !invocations.Contains(i)) continue;
                if (i.owner == null) { invocations.Remove(i); continue; }
                if (i.repeatRate > 0f) i.time += i.repeatRate; else invocations.Remove(i);
                // A name that matches no method is dropped here with nothing logged, unlike Unity,
                // which logs that the invoked method couldn't be called.
                Send(i.owner, i.methodName);
            }
            foreach (MonoBehaviour b in Active()) if (b.IsAlive && b.enabled && b.started) Send(b, "LateUpdate");
            GUIFrame.Begin();
            // OnGUI is sent once per frame in this stub, unlike Unity, which calls it once for
            // each GUI event, so at least for layout and for repaint.
            foreach (MonoBehaviour b in Active()) if (b.IsAlive && b.enabled) Send(b, "OnGUI");
            GUIFrame.End();
            foreach (Routine r in routines.ToArray()) if (r.Ready(true)) r.Step();
            foreach (var d in pendingDestroys.ToArray())
                if (Time.time >= d.Value) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
            // Load progress rises by a fixed 0.3 per frame and stops at 0.9, unlike Unity, where
            // it follows the actual loading; as in Unity, it holds at 0.9 until
            // allowSceneActivation is true.
            if (pendingOperation != null) pendingOperation.loadProgress = Mathf.Min(0.9f, pendingOperation.loadProgress + 0.3f);
            if (pendingOperation != null && pendingOperation.loadProgress >= 0.9f && pendingOperation.allowSceneActivation)
                pendingLevel = pendingLevelAsync;
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadScene(level);
                if (pendingOperation != null) { pendingOperation.done = true; pendingOperation = null; }
            }
        }

        static int pendingLevelAsync;

        internal static void RequestLoad(int level) { pendingLevel = level; }

        internal static AsyncOperation RequestLoadAsync(int level)
        {
            pendingLevelAsync = level;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        static void LoadScene(int level)
        {
            if (level < 0 || level >= Application.levelCount)
            {
                Debug.LogError("Level " + level + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // The old scene is disabled whole before any of it is destroyed.
            GameObject[] unloaded = scene.Where(go => !go.destroyed && go.transform.parent == null && !go.keepOnLoad).ToArray();
            foreach (GameObject root in unloaded) foreach (GameObject go in root.Tree(true).ToArray()) Disable(go);
            foreach (GameObject root in unloaded) DestroyNow(root);
            Print("LoadLevel " + level + (level < sceneNames.Length ? " " + sceneNames[level] : ""));
            Application.loadedLevel = level;
            int first = scene.Count;
            building = true;
            try { sceneBuilder(level); }
            finally { building = false; }
            foreach (GameObject go in scene.Skip(first).ToArray()) if (go.transform.parent == null) RefreshActive(go);
            foreach (MonoBehaviour b in Active().ToArray()) Send(b, "OnLevelWasLoaded", level, true);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component each in go.components.ToArray()) DestroyComponent(each);
                go.destroyed = true;
                go.live = false;
                if (go.transform.parent != null) go.transform.AttachTo(null);
                scene.Remove(go);
            }
            else if (c != null)
            {
                if (c is Transform) { DestroyNow(c.owner); return; }
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.owner.live && c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
            if (c.awoken) Send(c, "OnDestroy");
            if (c is MonoBehaviour)
            {
                StopRoutines((MonoBehaviour)c);
                invocations.RemoveAll(i => i.owner == (object)c);
                toStart.Remove((MonoBehaviour)c);
            }
            c.destroyed = true;
        }
    }
}
