// Stand-in for Unity's player loop and UnityEngine.Time: the host advances frames here; the scene, messages, coroutines and timers live here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class Timer
        {
            public MonoBehaviour behaviour;
            public string method;
            public Object target;
            public double due, repeat;
            public bool dead;
        }

        public static readonly List<Action> FrameUpdaters = new List<Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double scaledTime, unscaledTime, levelLoadTime;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static float FrameTime { get; set; } = 1f / 60f;

        public static bool InFrame { get; private set; }

        /// <summary>
        /// Runs the whole frames that cover the given time.
        /// </summary>
        public static int RunFor(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-6);
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
            return n;
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (double t = 0; !condition(); t += FrameTime)
            {
                if (t >= maxSeconds)
                {
                    return false;
                }
                Frame();
            }
            return true;
        }

        public static void Frame()
        {
            if (InFrame)
            {
                throw new InvalidOperationException("EngineLoop.Frame() called during a frame.");
            }
            InFrame = true;
            try
            {
                // Time advances by the fixed FrameTime on every call, with deltaTime scaled by
                // timeScale, whereas Unity measures real elapsed time between frames and caps
                // deltaTime by maximumDeltaTime.
                Time.frameCount++;
                Time.unscaledDeltaTime = FrameTime;
                unscaledTime += FrameTime;
                scaledTime += Time.deltaTime = FrameTime * Time.timeScale;
                Input.BeginFrame();
                // This frame has no FixedUpdate or physics step; Unity runs those before Update,
                // so code that relies on them sees nothing happen here.
                foreach (Component c in Live().Where(c => !c.started))
                {
                    c.started = true;
                    if (Send(c, "Start") is IEnumerator routine && c is MonoBehaviour mb)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
                SendToStarted("Update");
                RunCoroutines(false);
                RunTimers();
                foreach (Action updater in FrameUpdaters.ToArray())
                {
                    Try(updater);
                }
                SendToStarted("LateUpdate");
                RunCoroutines(true);
                FlushDestroy();
                SceneManager.EndOfFrame();
                FlushDestroy();
            }
            finally
            {
                InFrame = false;
            }
        }

        public static void Reset()
        {
            for (int guard = 0; objects.Count > 0 && guard < 10; guard++)
            {
                objects.Where(g => g.transform.parent == null).ToList().ForEach(DestroyNow);
            }
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            scaledTime = unscaledTime = levelLoadTime = 0.0;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Physics2D.queriesStartInColliders = true;
            Input.Reset();
            SceneManager.Reset();
        }

        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParent(null);
            bool before = go.activeInHierarchy;
            go.prefabRoot = true;
            if (before)
            {
                HierarchyChanged(go, false);
            }
            return go;
        }

        public static void Broadcast(string message, object arg = null)
        {
            foreach (Component c in Live())
            {
                Send(c, message, arg == null ? new object[0] : new[] { arg });
            }
        }

        static List<Component> Live() => objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => c.live)).ToList();

        static void SendToStarted(string message)
        {
            foreach (Component c in Live().FindAll(c => c.started))
            {
                if (c.live)
                {
                    Send(c, message);
                }
            }
        }

        internal static MethodInfo Find(Type type, string name, int argc)
        {
            if (!methods.TryGetValue((type, name, argc), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                    found = named.FirstOrDefault(m => m.GetParameters().Length == argc) ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
                }
                methods[(type, name, argc)] = found;
            }
            return found;
        }

        internal static object Send(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            object result = null;
            Try(() => result = m?.Invoke(target, m.GetParameters().Length == 0 ? null : args));
            return result;
        }

        internal static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return false;
            }
        }

        internal static void Invoke(Delegate d, params object[] args)
        {
            foreach (Delegate h in d?.GetInvocationList() ?? new Delegate[0])
            {
                Try(() => h.DynamicInvoke(args));
            }
        }

        internal static void Activate(Component c)
        {
            if (!c.destroyed && c.owner.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!c.destroyed && c.owner.activeInHierarchy && !c.live && c.Enabled)
            {
                c.live = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c.live)
            {
                c.live = false;
                Send(c, "OnDisable");
            }
        }

        internal static void HierarchyChanged(GameObject g, bool active)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (active)
                {
                    Activate(c);
                }
                else
                {
                    Deactivate(c);
                    StopCoroutines(c as MonoBehaviour, r => true);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && child.gameObject.activeInHierarchy == active)
                {
                    HierarchyChanged(child.gameObject, active);
                }
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (t > 0f)
            {
                timers.Add(new Timer { target = obj, due = scaledTime + t });
            }
            else if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                Array.ForEach(batch, DestroyNow);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            var go = obj as GameObject;
            List<GameObject> tree = go == null ? new List<GameObject>() : go.Tree(true).ToList();
            List<Component> all = obj is Component comp ? new List<Component> { comp } : tree.SelectMany(g => g.components).ToList();
            if (!Object.Alive(obj))
            {
                return;
            }
            all.ForEach(Deactivate);
            foreach (Component c in all)
            {
                StopCoroutines(c as MonoBehaviour, r => true);
                CancelInvoke(c as MonoBehaviour, null);
            }
            all.Where(c => c.awoken).ToList().ForEach(c => Send(c, "OnDestroy"));
            all.ForEach(c => c.destroyed = true);
            all.ForEach(c => c.owner.components.Remove(c));
            tree.ForEach(g => g.destroyed = true);
            obj.destroyed = true;
            go?.transform.Detach();
            objects.RemoveAll(g => g.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started: " + (routine == null ? "routine is null." : "the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Resume();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match) => coroutines.FindAll(c => c.owner == owner && match(c)).ForEach(c => c.done = true);

        internal static void ResumeWaiters(Coroutine finished) => coroutines.FindAll(c => !c.done && c.waitFor == finished).ForEach(c => c.Resume());

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.done |= !Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy;
                if (!c.done && c.Ready(endOfFrame))
                {
                    c.Resume();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            if (Find(mb.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            timers.Add(new Timer { behaviour = mb, method = method, due = scaledTime + time, repeat = repeat });
        }

        static IEnumerable<Timer> Invokes(MonoBehaviour mb, string method) => timers.Where(t => !t.dead && t.method != null && t.behaviour == mb && (method == null || t.method == method));

        internal static void CancelInvoke(MonoBehaviour mb, string method) => Invokes(mb, method).ToList().ForEach(t => t.dead = true);

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                while (!t.dead && scaledTime >= t.due - 1e-6)
                {
                    t.dead = t.method == null || !Object.Alive(t.behaviour) || t.repeat <= 0.0;
                    t.due += t.repeat;
                    if (t.method == null)
                    {
                        Object.Destroy(t.target);
                    }
                    else if (Object.Alive(t.behaviour))
                    {
                        Send(t.behaviour, t.method);
                    }
                }
            }
            timers.RemoveAll(t => t.dead);
        }
    }

    public static class Time
    {
        static float scale = 1f;

        public static float time => (float)EngineLoop.scaledTime;
        public static float unscaledTime => (float)EngineLoop.unscaledTime;
        public static float timeSinceLevelLoad => (float)(EngineLoop.scaledTime - EngineLoop.levelLoadTime);
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
    }
}
