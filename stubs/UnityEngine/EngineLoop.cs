// Stand-in for the engine's player loop: the life-cycle calls (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy), coroutines and delayed Destroy. The Player and the tests drive it with Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class Pending
        {
            public Object Target;
            public float At;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Pending> destroyQueue = new List<Pending>();
        static readonly List<Action> updaters = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Called once a frame after the scripts' Update and the coroutines, before LateUpdate (tween engines and the like).</summary>
        public static void AddUpdater(Action updater)
        {
            updaters.Add(updater);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            SceneManagement.SceneManager.RunPending();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!started.Contains(mb) && mb.isActiveAndEnabled)
                {
                    started.Add(mb);
                    Send(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame here, where the engine runs it zero or more
            // times a frame on its own fixed timestep.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (started.Contains(mb) && mb.isActiveAndEnabled)
                    Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (started.Contains(mb) && mb.isActiveAndEnabled)
                    Send(mb, "Update");
            ResumeCoroutines(false);
            foreach (Action updater in updaters.ToArray())
                Guard(updater);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (started.Contains(mb) && mb.isActiveAndEnabled)
                    Send(mb, "LateUpdate");
            ResumeCoroutines(true);
            RunDestroyQueue();
            Time.Advance();
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Runs frames until the condition holds, at most maxFrames; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Step();
            }
            return condition();
        }

        /// <summary>Destroys every object, forgets all state and sets the clock back, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.AllObjects())
                if (go.transform.parent == null)
                    go.DestroyNow();
            behaviours.Clear();
            awoken.Clear();
            started.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.ResetClock();
            PlayerPrefs.Forget();
            Application.ResetQuit();
            SceneManagement.SceneManager.ResetScenes();
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                if (found != null)
                    break;
            }
            messageCache[(type, name)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo method = FindMessage(target.GetType(), name);
            if (method == null)
                return null;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static void Send(MonoBehaviour target, string name)
        {
            if (target.destroyed)
                return;
            object result = Call(target, name, null);
            if (result is IEnumerator routine && target.gameObject.activeInHierarchy)
                StartCoroutine(target, routine, name);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb))
            {
                awoken.Add(c);
                return;
            }
            if (!awoken.Contains(mb))
            {
                awoken.Add(mb);
                behaviours.Add(mb);
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Send(mb, "OnEnable");
        }

        internal static void ActivateTree(GameObject root)
        {
            List<GameObject> order = new List<GameObject>();
            CollectActive(root, order);
            foreach (GameObject go in order)
                foreach (Component c in go.ComponentList.ToArray())
                    if (go.activeInHierarchy)
                        Awaken(c);
        }

        static void CollectActive(GameObject go, List<GameObject> order)
        {
            if (!go.activeSelf)
                return;
            order.Add(go);
            foreach (Transform child in go.transform.Children.ToArray())
                CollectActive(child.gameObject, order);
        }

        internal static void DeactivateTree(GameObject root, Action afterCollect = null)
        {
            List<GameObject> order = new List<GameObject>();
            CollectActive(root, order);
            afterCollect?.Invoke();
            foreach (GameObject go in order)
                DisableComponents(go);
        }

        internal static void DisableComponents(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
                if (c is MonoBehaviour mb && awoken.Contains(mb))
                {
                    StopCoroutines(mb, r => true);
                    if (mb.enabled)
                        Send(mb, "OnDisable");
                }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb))
                return;
            if (!awoken.Contains(mb))
            {
                Awaken(mb);
                return;
            }
            Send(mb, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void DestroyComponent(Component c, bool wasActive)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
                if (awoken.Contains(mb))
                    Send(mb, "OnDestroy");
                behaviours.Remove(mb);
                started.Remove(mb);
                awoken.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroyQueue.Add(new Pending { Target = target, At = Time.time + delay });
        }

        static void RunDestroyQueue()
        {
            foreach (Pending p in destroyQueue.ToArray())
            {
                if (p.At > Time.time)
                    continue;
                destroyQueue.Remove(p);
                if (p.Target.destroyed)
                    continue;
                // A Transform target destroys its whole game object here, where the engine refuses
                // to destroy a Transform and logs an error.
                if (p.Target is Component c && !(c is Transform))
                {
                    if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && c is MonoBehaviour mb && awoken.Contains(mb))
                        Send(mb, "OnDisable");
                    DestroyComponent(c, c.gameObject.activeInHierarchy);
                    c.gameObject.RemoveComponent(c);
                }
                else if (p.Target is Transform t)
                    t.gameObject.DestroyNow();
                else
                    p.Target.DestroyNow();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            c.Advance(false);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Owner == owner && which(c))
                    c.Stop();
        }

        internal static void Finished(Coroutine c)
        {
            coroutines.Remove(c);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.Done && !c.StartedThisFrame(endOfFrame))
                    c.Advance(endOfFrame);
        }
    }
}
