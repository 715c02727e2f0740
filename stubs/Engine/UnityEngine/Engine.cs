// Stand-in for Unity's player loop (UnityEngine): the live objects, lifecycle messages on
// activation, coroutines, queued messages from other threads, destruction and scene loading.
// The host program builds the scenes (sceneBuilder) and calls Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> delayed = new List<KeyValuePair<float, Action>>();
        static readonly Queue<Action> messages = new Queue<Action>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static float fixedTime;
        static int pendingScene = -1;
        static AsyncOperation pendingLoad;
        static int deferAwake;

        /// <summary>Builds the root objects of a scene by index; set by the host.</summary>
        public static Action<int> sceneBuilder;
        /// <summary>Errors thrown by scripts: logged, the frame goes on as in Unity.</summary>
        public static Action<Exception, string> onError = (e, where) => Console.Error.WriteLine("[error] " + where + ": " + e);
        public static int frameCount { get; private set; }
        public static IEnumerable<GameObject> Objects { get { return objects; } }

        internal static void Report(Exception e, string where) { onError(e, where); }

        /// <summary>Runs build as a scene load: Awake and OnEnable of everything it made come after it, in order.</summary>
        public static void Build(Action build)
        {
            deferAwake++;
            int first = objects.Count;
            try { build(); }
            finally { deferAwake--; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.activeInHierarchy) foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (deferAwake > 0) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Invoke("Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Enable(mb, true);
        }

        /// <summary>OnEnable or OnDisable, each only once for a change of state.</summary>
        internal static void Enable(MonoBehaviour mb, bool on)
        {
            if (mb.on == on) return;
            mb.on = on;
            mb.Invoke(on ? "OnEnable" : "OnDisable");
            if (on && !mb.started && !toStart.Contains(mb)) toStart.Add(mb);
        }

        /// <summary>Sends the activation messages to a subtree whose activeInHierarchy changed.</summary>
        internal static void Activation(GameObject go, bool on)
        {
            if (deferAwake > 0) return;
            if (on && !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (on) Awake(mb);
                else
                {
                    Enable(mb, false);
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.active) Activation(child.gameObject, on);
        }

        public static void Delay(float seconds, Action action) { delayed.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

        /// <summary>Queues an action from any thread for the start of the next frame.</summary>
        public static void Post(Action action) { lock (messages) messages.Enqueue(action); }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is string && type != typeof(string)) return System.Convert.ChangeType((string)value, type, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Runs a coroutine on until it waits; a finished nested routine hands back to its caller.</summary>
        internal static void Resume(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, co.owner.GetType().Name + " coroutine"); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) y = new WaitForSeconds(Time.time + ((WaitForSeconds)y).seconds, true);
                co.waitFor = y;
                if (!running.Contains(co)) running.Add(co);
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
            running.Remove(co);
        }

        static void RunCoroutines(Func<object, bool> ready)
        {
            foreach (Coroutine co in running.ToList())
            {
                if (co.done) { running.Remove(co); continue; }
                if (ready(co.waitFor)) { co.waitFor = null; Resume(co); }
            }
        }

        static bool Ready(object w)
        {
            if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds)w).seconds;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return !(w is WaitForFixedUpdate) && !(w is WaitForEndOfFrame);
        }

        static void Each(string message)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.enabled && mb.started && go.activeInHierarchy) mb.Invoke(message);
            }
        }

        /// <summary>One frame of Unity's loop, deltaTime seconds long.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            while (true)
            {
                Action a;
                lock (messages) { if (messages.Count == 0) break; a = messages.Dequeue(); }
                try { a(); } catch (Exception e) { Report(e, "message"); }
            }
            foreach (var d in delayed.Where(d => d.Key <= Time.time).ToList()) { delayed.Remove(d); d.Value(); }
            foreach (MonoBehaviour mb in toStart.ToList())
            {
                toStart.Remove(mb);
                if (mb.started || mb.destroyed || !mb.gameObject.activeInHierarchy || !mb.enabled) continue;
                mb.started = true;
                mb.Invoke("Start");
            }
            fixedTime += deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step();
                RunCoroutines(w => w is WaitForFixedUpdate);
            }
            Each("Update");
            RunCoroutines(Ready);
            Each("LateUpdate");
            RunCoroutines(w => w is WaitForEndOfFrame);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingLoad != null && pendingLoad.allowSceneActivation) { pendingScene = pendingLoad.scene; pendingLoad.isDone = true; pendingLoad = null; }
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadNow(s); }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Activation(go, false);
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>()) if (mb.awoken) mb.Invoke("OnDestroy");
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            Component comp = o as Component;
            if (comp == null || comp is Transform) return;
            MonoBehaviour m = comp as MonoBehaviour;
            if (m != null && m.awoken)
            {
                Enable(m, false);
                m.StopAllCoroutines();
                m.Invoke("OnDestroy");
            }
            comp.owner.components.Remove(comp);
            comp.destroyed = true;
        }

        internal static void RequestLoad(int scene) { pendingScene = scene; }
        internal static void RequestLoad(AsyncOperation op) { pendingLoad = op; }

        static void LoadNow(int scene)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(go);
            toStart.RemoveAll(mb => mb.destroyed);
            Build(() => sceneBuilder(scene));
            SceneManagement.SceneManager.current = scene;
        }

        /// <summary>Loads a scene now, as the player does at its start.</summary>
        public static void LoadScene(int scene) { LoadNow(scene); }

        /// <summary>Drops every object and timer: a fresh engine (for a new run in the same process).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) { go.destroyed = true; }
            objects.Clear(); running.Clear(); delayed.Clear(); toStart.Clear(); destroyQueue.Clear();
            lock (messages) messages.Clear();
            pendingLoad = null; pendingScene = -1; fixedTime = 0; Time.time = 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal WaitForSeconds(float until, bool absolute) { seconds = until; }
    }
    public class WaitForFixedUpdate { }
    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        internal int scene;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Reports 0.9 from the start of a load until isDone, then 1. Unity's progress climbs from
        /// 0, and it holds at 0.9 only while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int current;
        public static void LoadScene(int scene) { Engine.RequestLoad(scene); }
        public static AsyncOperation LoadSceneAsync(int scene)
        {
            AsyncOperation op = new AsyncOperation { scene = scene };
            Engine.RequestLoad(op);
            return op;
        }
    }
}
