// Stand-in for Unity's player loop: the scene, script messages, the frame loop, coroutines, Invoke and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances scaled and unscaled time by exactly this step, whatever the wall
        /// clock, so runs repeat; Unity measures real elapsed time.
        /// </summary>
        public const float FrameStep = 1f / 60f;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static GameObject prefabRoot;

        public static bool QuitRequested;

        internal static event Action Updated;
        internal static event Action FixedStepped;
        internal static event Action Resetting;

        // An inactive holder for templates: prefabs built in code sit under it and wake only as clones.
        public static Transform PrefabRoot
        {
            get
            {
                if (prefabRoot == null)
                {
                    prefabRoot = new GameObject("Prefabs");
                    prefabRoot.SetActive(false);
                    roots.Remove(prefabRoot);
                }
                return prefabRoot.transform;
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in Walk(root))
                {
                    yield return go;
                }
            }
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (!go.active || go.destroyed)
            {
                yield break;
            }
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Walk(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        // Sends a message by name: the most-derived method of that name, private base-class methods included.
        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMessage(mb.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                // The return value is dropped, so a message written as an iterator (an IEnumerator
                // Start, say) never runs its body here, whereas Unity runs such a Start as a
                // coroutine.
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                if (found != null)
                {
                    break;
                }
            }
            messages[(type, message)] = found;
            return found;
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                scripts.Add(mb);
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (nowActive)
                    {
                        Awaken(mb);
                    }
                    else
                    {
                        Sleep(mb);
                        mb.StopAllCoroutines();
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    ActivationChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled)
            {
                Awaken(mb);
            }
            else
            {
                Sleep(mb);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.SetActive(false);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                go.transform.SetParent(null, false);
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    mb.StopAllCoroutines();
                    mb.CancelInvoke();
                    if (mb.awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                    scripts.Remove(mb);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Runs a coroutine until it yields something to wait for, or ends.
        internal static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    co.resumeAt = Time.time + w.seconds;
                }
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.done || co.owner.destroyed || co.yieldFrame == Time.frameCount && !(co.wait is WaitForEndOfFrame))
            {
                return false;
            }
            switch (co.wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return !endOfFrame && Time.time >= co.resumeAt;
                case Coroutine other:
                    return !endOfFrame && other.done;
                default:
                    return !endOfFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (Ready(co, endOfFrame))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Running(MonoBehaviour mb)
        {
            return mb.live && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time.unscaledTime += FrameStep;
            float dt = FrameStep * Time.timeScale;
            Time.time += dt;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in scripts.ToArray())
                {
                    if (Running(mb) && mb.started)
                    {
                        // Time.time is already the frame's time here, ahead of Time.fixedTime (on
                        // frame 2, 0.0333 against 0.02); in Unity, Time.time read inside
                        // FixedUpdate gives Time.fixedTime.
                        Send(mb, "FixedUpdate");
                    }
                }
                FixedStepped?.Invoke();
            }
            Time.deltaTime = dt;
            MonoBehaviour[] now = scripts.ToArray();
            foreach (MonoBehaviour mb in now)
            {
                if (Running(mb) && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in now)
            {
                if (Running(mb) && mb.started)
                {
                    Send(mb, "Update");
                }
            }
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner.destroyed)
                {
                    invokes.Remove(inv);
                }
                else if (Time.time >= inv.at && invokes.Contains(inv))
                {
                    if (inv.repeat > 0)
                    {
                        inv.at += inv.repeat;
                    }
                    else
                    {
                        invokes.Remove(inv);
                    }
                    Send(inv.owner, inv.method);
                }
            }
            RunCoroutines(false);
            Updated?.Invoke();
            RunCoroutines(true);
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-6f && !QuitRequested; t += FrameStep)
            {
                Frame();
            }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds && !QuitRequested; t += FrameStep)
            {
                if (done())
                {
                    return true;
                }
                Frame();
            }
            return done();
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 5 && (roots.Count > 0 || destroyQueue.Count > 0); pass++)
            {
                foreach (GameObject go in roots.ToArray())
                {
                    DestroyNow(go);
                }
                foreach (Object obj in destroyQueue.ToArray())
                {
                    DestroyNow(obj);
                }
                destroyQueue.Clear();
            }
            if (prefabRoot != null)
            {
                DestroyNow(prefabRoot);
                prefabRoot = null;
            }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            scripts.Clear();
            Time.Reset();
            QuitRequested = false;
            Random.InitState(1);
            Resetting?.Invoke();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
