// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Engine: the frame loop, lifecycle messages, destroys and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Only these seven lifecycle messages are ever sent, so FixedUpdate and Unity's other
        /// messages are never called by this stub.
        /// </summary>
        internal enum Msg { Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy }

        private struct PendingDestroy
        {
            public Object target;
            public double due;
        }

        /// <summary>
        /// Each Frame hands this fixed step to Time.Advance, whereas Unity measures real elapsed
        /// time for every frame.
        /// </summary>
        public static float FrameTime = 1f / 60f;

        public static event Action OnTweenUpdate;
        public static event Action OnReset;

        private static readonly List<GameObject> m_objects = new List<GameObject>();
        private static readonly List<Behaviour> m_behaviours = new List<Behaviour>();
        private static readonly List<Behaviour> m_unstarted = new List<Behaviour>();
        private static readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> m_pendingDestroys = new List<PendingDestroy>();
        private static readonly Dictionary<Type, MethodInfo[]> m_messages = new Dictionary<Type, MethodInfo[]>();
        private static readonly string[] m_msgNames = Enum.GetNames(typeof(Msg));

        private static bool m_inFrame;
        private static string m_sceneName = "";
        private static string m_pendingScene;
        private static Action m_pendingBuild;

        public static string SceneName
        {
            get { return m_sceneName; }
        }

        public static IReadOnlyList<GameObject> RootObjects
        {
            get
            {
                var roots = new List<GameObject>();
                foreach (GameObject go in m_objects)
                {
                    if (!go.IsDestroyed && go.transform.parent == null)
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }

        internal static List<GameObject> AllObjects
        {
            get { return m_objects; }
        }

        internal static void Register(GameObject go)
        {
            m_objects.Add(go);
        }

        internal static void RegisterBehaviour(Behaviour b)
        {
            m_behaviours.Add(b);
            m_unstarted.Add(b);
        }

        // ---- frame loop ----

        public static void Frame()
        {
            if (m_inFrame)
            {
                Debug.LogError("Engine.Frame called from inside a frame");
                return;
            }
            m_inFrame = true;
            try
            {
                Time.Advance(FrameTime);
                RunStarts();
                RunUpdates(Msg.Update);
                ResumeCoroutines(false);
                Action tweens = OnTweenUpdate;
                if (tweens != null)
                {
                    foreach (Action handler in tweens.GetInvocationList())
                    {
                        try
                        {
                            handler();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                RunUpdates(Msg.LateUpdate);
                ResumeCoroutines(true);
                RunDestroys();
                if (m_pendingScene != null)
                {
                    string name = m_pendingScene;
                    Action build = m_pendingBuild;
                    m_pendingScene = null;
                    m_pendingBuild = null;
                    DoLoadScene(name, build);
                }
                Compact();
            }
            finally
            {
                m_inFrame = false;
            }
        }

        public static void Run(float seconds)
        {
            if (seconds <= 0f)
            {
                return;
            }
            double end = Time.m_unscaledTime + seconds - 1e-6;
            do
            {
                Frame();
            }
            while (Time.m_unscaledTime < end);
        }

        public static void Reset()
        {
            foreach (GameObject go in m_objects)
            {
                foreach (Component c in go.Components)
                {
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
            }
            foreach (Coroutine co in m_coroutines)
            {
                co.Stop();
            }
            m_objects.Clear();
            m_behaviours.Clear();
            m_unstarted.Clear();
            m_coroutines.Clear();
            m_pendingDestroys.Clear();
            m_sceneName = "";
            m_pendingScene = null;
            m_pendingBuild = null;
            m_inFrame = false;
            Time.Reset();
            Debug.Logged.Clear();
            OnReset?.Invoke();
        }

        /// <summary>
        /// Outside a frame the stub swaps the scene at once, unlike Unity's SceneManager.LoadScene,
        /// which completes only in the next frame; inside a frame the stub loads the scene after
        /// that frame's destroys.
        /// </summary>
        public static void LoadScene(string name, Action build)
        {
            if (m_inFrame)
            {
                m_pendingScene = name ?? "";
                m_pendingBuild = build;
                return;
            }
            DoLoadScene(name ?? "", build);
            Compact();
        }

        private static void DoLoadScene(string name, Action build)
        {
            foreach (GameObject go in RootObjects)
            {
                if (!go.m_keepOnLoad)
                {
                    DestroyGameObject(go);
                }
            }
            m_sceneName = name;
            if (build != null)
            {
                try
                {
                    build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 1000 && m_unstarted.Count > 0; pass++)
            {
                var todo = new List<Behaviour>();
                foreach (Behaviour b in m_unstarted)
                {
                    if (!b.IsDestroyed && b.m_awake && b.m_enabled && b.gameObject.activeInHierarchy)
                    {
                        todo.Add(b);
                    }
                }
                m_unstarted.RemoveAll(b => b.IsDestroyed || todo.Contains(b));
                if (todo.Count == 0)
                {
                    return;
                }
                foreach (Behaviour b in todo)
                {
                    if (b.IsDestroyed || !b.m_enabled || !b.gameObject.activeInHierarchy)
                    {
                        m_unstarted.Add(b); // became unready meanwhile: try again later
                        continue;
                    }
                    b.m_started = true;
                    object result = Send(b, Msg.Start);
                    if (result is IEnumerator routine && b is MonoBehaviour mb)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        private static void RunUpdates(Msg msg)
        {
            foreach (Behaviour b in m_behaviours.ToArray())
            {
                if (b.m_started && b.m_enabled && !b.IsDestroyed && b.gameObject.activeInHierarchy
                    && Method(b.GetType(), msg) != null)
                {
                    Send(b, msg);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            m_coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in m_coroutines)
            {
                if (ReferenceEquals(co.m_owner, owner))
                {
                    co.Stop();
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            var due = new List<Coroutine>();
            foreach (Coroutine co in m_coroutines)
            {
                if (endOfFrame ? (!co.Finished && co.m_wait is WaitForEndOfFrame) : !co.Finished)
                {
                    due.Add(co);
                }
            }
            foreach (Coroutine co in due)
            {
                if (co.Finished)
                {
                    continue;
                }
                if (co.m_owner.IsDestroyed || !co.m_owner.gameObject.activeInHierarchy)
                {
                    co.Stop();
                    continue;
                }
                if (endOfFrame || co.IsDue())
                {
                    co.Step();
                    if (!endOfFrame && co.Finished)
                    {
                        ResumeWaiters(co);
                    }
                }
            }
        }

        // Those waiting on a coroutine that just ended go on in the same step.
        private static void ResumeWaiters(Coroutine done)
        {
            foreach (Coroutine co in m_coroutines.ToArray())
            {
                if (ReferenceEquals(co.m_wait, done) && co.IsDue()
                    && !co.m_owner.IsDestroyed && co.m_owner.gameObject.activeInHierarchy)
                {
                    co.Step();
                    if (co.Finished)
                    {
                        ResumeWaiters(co);
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            m_pendingDestroys.Add(new PendingDestroy { target = obj, due = Time.m_time + Math.Max(0f, t) });
        }

        private static void RunDestroys()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var due = new List<Object>();
                m_pendingDestroys.RemoveAll(p =>
                {
                    if (Time.m_time >= p.due)
                    {
                        due.Add(p.target);
                        return true;
                    }
                    return false;
                });
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.IsDestroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                {
                    b.OnBecameInactive();
                    if (b.m_awake)
                    {
                        Send(b, Msg.OnDestroy);
                    }
                }
                c.m_destroyed = true;
                c.gameObject.RemoveComponent(c);
            }
            else
            {
                o.m_destroyed = true;
            }
        }

        // OnDisable for the active part of the tree, then OnDestroy (awake behaviours), then everything becomes destroyed.
        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroyed || go.m_dying)
            {
                return;
            }
            bool wasActive = go.activeInHierarchy;
            go.m_dying = true;
            if (wasActive)
            {
                GameObject.Deactivate(go);
            }
            SendDestroy(go);
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                parent.DetachChild(go.transform);
            }
            MarkDestroyed(go);
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in new List<Component>(go.Components))
            {
                if (c is Behaviour b && !b.IsDestroyed && b.m_awake)
                {
                    Send(b, Msg.OnDestroy);
                }
            }
            foreach (Transform child in go.transform.Children())
            {
                SendDestroy(child.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.Components)
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                }
            }
            go.m_destroyed = true;
            foreach (Transform child in go.transform.Children())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        private static void Compact()
        {
            m_objects.RemoveAll(go => go.m_destroyed);
            m_behaviours.RemoveAll(b => b.IsDestroyed);
            m_unstarted.RemoveAll(b => b.IsDestroyed);
            m_coroutines.RemoveAll(co => co.Finished);
        }

        // ---- messages ----

        private static MethodInfo Method(Type type, Msg msg)
        {
            if (!m_messages.TryGetValue(type, out MethodInfo[] methods))
            {
                methods = new MethodInfo[m_msgNames.Length];
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (int i = 0; i < m_msgNames.Length; i++)
                {
                    for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                        && t != typeof(Component); t = t.BaseType)
                    {
                        MethodInfo m = t.GetMethod(m_msgNames[i], flags, null, Type.EmptyTypes, null);
                        if (m != null)
                        {
                            methods[i] = m;
                            break;
                        }
                    }
                }
                m_messages[type] = methods;
            }
            return methods[(int)msg];
        }

        // Calls a lifecycle message if the behaviour's type has it; exceptions are logged. Returns the method's result.
        internal static object Send(Behaviour b, Msg msg)
        {
            MethodInfo m = Method(b.GetType(), msg);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
