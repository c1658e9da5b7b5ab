// Stand-in for the Unity engine's player loop: time, frames, messages sent by name, Invoke,
// coroutines, deferred Destroy and scene loading. The host (or a test) drives it with Step.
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
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Action> _posted = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static float _fixedTime;
        internal static bool Building;
        internal static bool InEndOfFrame;
        internal static float Realtime;

        /// <summary>
        /// Runs one frame of dt seconds (real time; scaled by Time.timeScale for game time).
        /// </summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Realtime += dt;

            _fixedTime += Time.deltaTime;
            // Unlike Unity, which caps a frame's time at Time.maximumDeltaTime, dt is taken
            // uncapped here, so one long Step runs every fixed step it covers: dt 1 at a
            // fixedDeltaTime of 0.02 sends FixedUpdate about 50 times.
            while (_fixedTime >= Time.fixedDeltaTime)
            {
                _fixedTime -= Time.fixedDeltaTime;
                foreach (Component c in Live()) if (c.Started) Send(c, "FixedUpdate");
            }
            foreach (Component c in Live())
            {
                if (c.Started) continue;
                c.Started = true;
                if (c is MonoBehaviour) Send(c, "Start");
            }
            Action[] posted = _posted.ToArray();
            _posted.Clear();
            foreach (Action a in posted) Guard(a);
            // FixedUpdate and Update go to every started live component here, not only to
            // MonoBehaviours as in Unity; only Start is limited to MonoBehaviours.
            foreach (Component c in Live()) if (c.Started) Send(c, "Update");

            foreach (Invocation inv in _invokes.ToArray())
            {
                if (!_invokes.Contains(inv) || inv.Time > Time.time) continue;
                if (inv.Repeat >= 0) inv.Time += Math.Max(inv.Repeat, 0.0001f);
                else _invokes.Remove(inv);
                if (inv.Target == null) _invokes.Remove(inv);
                else Send(inv.Target, inv.Method);
            }
            foreach (Coroutine c in Coroutines.ToArray()) if (!c.WaitsEndOfFrame) c.Tick();
            InEndOfFrame = true;
            foreach (Coroutine c in Coroutines.ToArray()) if (c.WaitsEndOfFrame) c.Tick();
            InEndOfFrame = false;
            Coroutines.RemoveAll(c => c.Stopped);

            foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    _destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            Input.EndFrame();
            SceneManager.EndFrame();
        }

        /// <summary>
        /// Runs frames for the given real seconds.
        /// </summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        /// <summary>
        /// Runs an action inside the next frame, before Update, as the event system does.
        /// </summary>
        public static void Post(Action action) { _posted.Add(action); }

        /// <summary>
        /// Destroys every object, kept ones too, and starts time again: a fresh engine for a test.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.All.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            _invokes.Clear();
            _destroys.Clear();
            _posted.Clear();
            Coroutines.Clear();
            Time.time = Time.unscaledDeltaTime = Time.deltaTime = _fixedTime = Realtime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
        }

        internal static IEnumerable<Component> Live()
        {
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (go.Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.Components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (!c.Destroyed && c.Awoken && (b == null || b.enabled)) yield return c;
                }
            }
        }

        /// <summary>
        /// Calls a message or an invoked method by name, private ones and base classes' too;
        /// an exception is logged and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(Object target, string method)
        {
            MethodInfo m = Find(target.GetType(), method, 0);
            if (m != null) Guard(() => m.Invoke(target, null));
        }

        internal static MethodInfo Find(Type type, string method, int parameters)
        {
            string key = type.FullName + ":" + method + ":" + parameters;
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == parameters);
            }
            _methods[key] = found;
            return found;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        internal static void Wake(Component c)
        {
            if (c.Awoken || c.Destroyed) return;
            c.Awoken = true;
            Send(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && c.gameObject.activeInHierarchy && !c.Destroyed) Send(c, "OnEnable");
        }

        /// <summary>
        /// The object has become active in the hierarchy: Awake on first activation, OnEnable.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (Building || go.Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.Components.ToArray())
            {
                if (!c.Awoken) Wake(c);
                else if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
            }
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
            foreach (Component c in go.Components.ToArray())
            {
                if (c is Behaviour && c.Awoken && ((Behaviour)c).enabled) Send(c, "OnDisable");
                foreach (Coroutine co in Coroutines) if (co.Owner == c) co.Stopped = true;
            }
        }

        /// <summary>
        /// Sends Awake and OnEnable to everything built while the scene was loading.
        /// </summary>
        internal static void EndBuild()
        {
            Building = false;
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (go.transform.parent == null) Activate(go);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            _destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.Destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Behaviour && c.Awoken && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                if (c.Awoken) Send(c, "OnDestroy");
                c.Destroyed = true;
                c.gameObject.Components.Remove(c);
                return;
            }
            if (go.activeInHierarchy) Deactivate(go);
            DestroyTree(go);
            go.transform.Detach();
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            foreach (Component c in go.Components.ToArray())
            {
                if (c.Awoken) Send(c, "OnDestroy");
                c.Destroyed = true;
            }
            foreach (Coroutine co in Coroutines) if (co.Owner.gameObject == go) co.Stopped = true;
            go.Destroyed = true;
            GameObject.All.Remove(go);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            _invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            _invokes.RemoveAll(i => ReferenceEquals(i.Target, target) && (method == null || i.Method == method));
        }

        private class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float Seconds;
        public WaitForSecondsRealtime(float time) { Seconds = time; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// A running coroutine: resumed by EngineLoop when what it yielded is done.
    /// </summary>
    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool Stopped;
        internal bool WaitsEndOfFrame;
        private int _frame;
        private float _until = float.MinValue;
        private bool _realtime;
        private Coroutine _inner;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal void Tick()
        {
            if (Owner == null) Stopped = true;
            if (Stopped) return;
            if (_inner != null && !_inner.Stopped) return;
            if (Time.frameCount <= _frame && !(WaitsEndOfFrame && EngineLoop.InEndOfFrame && Time.frameCount == _frame)) return;
            if ((_realtime ? EngineLoop.Realtime : Time.time) < _until) return;
            Resume();
        }

        internal void Resume()
        {
            _inner = null;
            _until = float.MinValue;
            _realtime = WaitsEndOfFrame = false;
            _frame = Time.frameCount;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more = false;
                EngineLoop.Guard(() => more = top.MoveNext());
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    _stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds) _until = Time.time + ((WaitForSeconds)y).Seconds;
                if (y is WaitForSecondsRealtime)
                {
                    _realtime = true;
                    _until = EngineLoop.Realtime + ((WaitForSecondsRealtime)y).Seconds;
                }
                if (y is WaitForEndOfFrame)
                {
                    WaitsEndOfFrame = true;
                    if (EngineLoop.InEndOfFrame) _frame = Time.frameCount + 1;
                    else _frame = Time.frameCount - 1;
                }
                _inner = y as Coroutine;
                return;
            }
            Stopped = true;
        }
    }
}
