// Stand-in for Unity: the player loop that the host drives. It keeps the loaded objects, wakes and
// starts behaviours, runs frames (FixedUpdate and physics, Update, coroutines and Invoke, LateUpdate,
// then destroys and a pending scene load) and loads scenes from the host's build list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Ticked once a frame after Update: the stand-in's own moving parts (agents, videos).</summary>
    interface ITicking
    {
        void Tick();
    }

    public static class Engine
    {
        /// <summary>The fixed length of one frame in seconds.</summary>
        public const float Step = 0.02f;

        public static bool QuitRequested { get; internal set; }

        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int? pendingLoad;
        internal static Scene activeScene;
        internal static double time, realtime, fixedAccumulator;
        internal static float deltaTime, timeScale = 1f;
        internal static bool inFixedStep;
        internal static int frameCount;

        /// <summary>A line a user sees or hears (a sound starts, a scene is missing).</summary>
        internal static void Say(string line) => Console.WriteLine(line);

        /// <summary>Adds a scene to the build list; a null builder is a scene that is not there yet.</summary>
        public static void AddScene(string name, Action build) => buildList.Add((name, build));

        /// <summary>The loaded objects in hierarchy order, roots in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => SceneObjects();

        /// <summary>Takes an object and its children out of the scene: a prefab, never woken or found.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
            objects.RemoveAll(g => g.transform.IsChildOf(prefab.transform));
            return prefab;
        }

        internal static IEnumerable<GameObject> SceneObjects() =>
            objects.Where(g => g.transform.parent == null && !g.isPrefab).ToList().SelectMany(g => g.SelfAndDescendants());

        static IEnumerable<MonoBehaviour> Behaviours() => SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Register(GameObject g) => objects.Add(g);

        // ---- lifecycle ----

        static void Wake(GameObject root)
        {
            if (building || root.isPrefab || !root.activeInHierarchy) return;
            foreach (GameObject g in root.SelfAndDescendants().ToList())
                foreach (Component c in g.components.ToList())
                    if (!c.awoken && g.activeInHierarchy && !c.destroyed)
                    {
                        c.awoken = true;
                        if (c is not MonoBehaviour b) c.Awoken();
                        else
                        {
                            Call(b, "Awake");
                            if (b.enabled) Call(b, "OnEnable");
                        }
                    }
        }

        internal static void ComponentAdded(Component c) => Wake(c.gameObject);
        internal static void Instantiated(GameObject root) => Wake(root);

        internal static void ActiveChanged(GameObject g, bool active)
        {
            // Activation only wakes components that were never awoken, so in this stub a behaviour
            // gets OnEnable once and never OnDisable, unlike Unity, which calls OnDisable on each
            // deactivation and OnEnable on each later activation.
            if (active) Wake(g);
            else routines.RemoveAll(r => !r.owner.go.activeInHierarchy);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.keptOnLoad = true;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message or an invoked method by name, private ones too; an exception is logged as Unity does.</summary>
        internal static void Call(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends a message to every behaviour of an active object, as SendMessage does.</summary>
        internal static void Send(GameObject g, string message, object argument)
        {
            if (g == null || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Call(b, message, argument);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, message);
        }

        // ---- frames ----

        /// <summary>Runs one frame of Step seconds.</summary>
        public static void Frame()
        {
            frameCount++;
            // Each frame adds exactly Step seconds of real time in this stub, while Unity's
            // realtime measures the time that actually passed.
            realtime += Step;
            deltaTime = Step * timeScale;
            time += deltaTime;
            RunStarts();
            fixedAccumulator += deltaTime;
            while (fixedAccumulator >= Step - 1e-6)
            {
                fixedAccumulator -= Step;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics2D.Simulate();
                Physics.Simulate();
                inFixedStep = false;
            }

            Input.SendPointerEvents();
            Broadcast("Update");
            foreach (ITicking t in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<ITicking>()).ToList())
                if (t is Behaviour b && b.enabled) t.Tick();
            RunRoutines();
            RunInvokes();
            Broadcast("LateUpdate");
            Input.EndFrame();
            FlushDestroys();
            if (pendingLoad.HasValue) LoadNow(pendingLoad.Value);
        }

        /// <summary>Start before a behaviour's first Update (or first thing after a load, before a user sees the scene).</summary>
        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object o)
        {
            if (!Object.IsNull(o)) destroyQueue.Add(o);
        }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // No OnDisable or OnDestroy is sent to a destroyed behaviour in this stub, unlike
            // Unity, which calls them on behaviours that were awoken and enabled.
            switch (o)
            {
                case GameObject g:
                    foreach (GameObject d in g.SelfAndDescendants().ToList())
                    {
                        d.destroyed = true;
                        d.components.ForEach(c => c.destroyed = true);
                    }
                    g.transform.parent?.children.Remove(g.transform);
                    objects.RemoveAll(x => x.destroyed);
                    break;
                // Destroying a Transform does nothing and says nothing in this stub; Unity refuses
                // it as well but logs an error.
                case Transform:
                    break;
                case Component c:
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    break;
                default:
                    o.destroyed = true;
                    break;
            }
            routines.RemoveAll(r => r.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // ---- scenes ----

        internal static int BuildIndex(string name) => buildList.FindIndex(s => s.name == name);

        /// <summary>Asks for a scene; it loads at the end of the frame, or says that it is not there.</summary>
        internal static void RequestLoad(int index, string asked)
        {
            if (index < 0 || index >= buildList.Count)
                Say($"scene {asked} is not in the build list");
            else if (buildList[index].build == null)
                Say($"scene {buildList[index].name} is not there yet");
            else
                pendingLoad = index;
        }

        static void LoadNow(int index)
        {
            pendingLoad = null;
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.isPrefab).ToList())
                DestroyNow(root);
            objects.RemoveAll(g => g.isPrefab);
            activeScene = new Scene(buildList[index].name);
            building = true;
            try { buildList[index].build(); }
            finally { building = false; }
            foreach (GameObject root in SceneObjects().Where(g => g.transform.parent == null).ToList()) Wake(root);
            FlushDestroys();
            RunStarts();
            FlushDestroys();
        }

        /// <summary>Loads a scene at once, as the player does at launch.</summary>
        public static void Launch(int index)
        {
            RequestLoad(index, index.ToString());
            if (pendingLoad.HasValue) LoadNow(pendingLoad.Value);
        }

        // ---- coroutines and Invoke ----

        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal readonly Coroutine handle = new Coroutine();
            internal Func<bool> ready;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == (object)owner)) r.handle.done = true;
            routines.RemoveAll(r => r.owner == (object)owner);
        }

        /// <summary>Runs a coroutine on to its next wait, or to its end.</summary>
        static void Advance(Routine r)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; r.stack.Clear(); r.stack.Push(top); }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count > 0) continue;
                    r.handle.done = true;
                    routines.Remove(r);
                    return;
                }
                int frame = frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        double due = time + w.seconds;
                        r.ready = () => time >= due - 1e-6;
                        return;
                    case WaitForSecondsRealtime w:
                        double realDue = realtime + w.seconds;
                        r.ready = () => realtime >= realDue - 1e-6;
                        return;
                    case Coroutine c:
                        r.ready = () => c.done;
                        return;
                    case IEnumerator inner:
                        r.stack.Push(inner);
                        continue;
                    // Any other yielded value, such as WaitUntil or WaitForEndOfFrame, resumes
                    // after one frame in this stub, while Unity waits for that instruction's own
                    // condition.
                    default:
                        r.ready = () => frameCount > frame;
                        return;
                }
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { r.handle.done = true; routines.Remove(r); }
                else if (r.ready()) Advance(r);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

        internal static void CancelInvokes(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => time >= i.due - 1e-6).ToList())
            {
                if (!invokes.Remove(due) || due.owner.destroyed) continue;
                Call(due.owner, due.method);
            }
        }
    }
}
