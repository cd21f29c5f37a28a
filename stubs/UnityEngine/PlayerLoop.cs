// Stand-in for Unity's player loop and the host that drives it (not the engine; plain behaviour for the game's scripts, nothing drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // What the host (Example/, tests) calls in place of Unity's editor and device.
    public static class UnityHost
    {
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; internal set; }

        // Where PlayerPrefs are kept; setting it drops what was read from the old file.
        public static string PrefsFile
        {
            get => PlayerPrefs.file;
            set
            {
                PlayerPrefs.file = value;
                PlayerPrefs.Unload();
            }
        }

        // build makes the scene's objects; they get no messages until the scene is activated.
        public static void RegisterScene(int buildIndex, string name, Action build) => SceneManager.registered[buildIndex] = (name, build);

        public static void LoadFirstScene()
        {
            if (!SceneManager.registered.ContainsKey(0))
            {
                throw new InvalidOperationException("No scene registered for build index 0");
            }
            SceneManager.Load(0, LoadSceneMode.Single, null);
        }

        public static void Frame() => Loop.Frame();

        // Frames until that many unscaled seconds have passed, or the game quits.
        public static void Run(float seconds)
        {
            long end = Loop.unscaledUs + Loop.Us(seconds);
            while (Loop.unscaledUs < end && !QuitRequested)
            {
                Loop.Frame();
            }
        }

        // Input.GetKeyDown(key) is true during the next frame only.
        public static void PressKey(KeyCode key) => Loop.keysPending.Add(key);

        public static GameObject Find(string name) => Loop.objects.FirstOrDefault(go => !go.destroyed && go.name == name && go.activeInHierarchy);

        // Everything destroyed without messages; time, scenes, input, log and quit flag start anew.
        // The PlayerPrefs file stays (and is read again).
        public static void Reset()
        {
            foreach (GameObject go in Loop.objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Loop.objects.Clear();
            Loop.behaviours.Clear();
            Loop.pendingStart.Clear();
            Loop.routines.Clear();
            Loop.invokes.Clear();
            Loop.destroyQueue.Clear();
            Loop.keysPending.Clear();
            Loop.keysDown.Clear();
            Loop.methods.Clear();
            Loop.buildingScene = -1;
            Loop.timeUs = Loop.fixedTimeUs = Loop.unscaledUs = Loop.deltaUs = Loop.frameCount = 0;
            Loop.fixedStepUs = Loop.FrameUs;
            Loop.timeScale = 1;
            Loop.inFixed = false;
            SceneManager.Clear();
            EventSystem.instance = null;
            PlayerPrefs.Unload();
            Physics.Reset();
            Log.Clear();
            QuitRequested = false;
        }
    }

    internal static class Loop
    {
        /// <summary>
        /// Every frame lasts exactly 20 ms of unscaled time in this stub, whereas Unity's frame
        /// time follows the real clock; at timeScale 1, while the fixed step keeps its starting
        /// length of 20000 µs, each frame runs exactly one fixed step.
        /// </summary>
        internal const long FrameUs = 20000;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();   // in creation order
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int buildingScene = -1;
        // Times in microseconds, so that steps add up exactly.
        internal static long timeUs, fixedTimeUs, unscaledUs, deltaUs, frameCount, fixedStepUs = FrameUs;
        internal static float timeScale = 1;
        internal static bool inFixed;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal long at, every;
        }

        internal static long Us(float seconds) => (long)Math.Round(seconds * 1e6);

        // Loads, Start, fixed steps (FixedUpdate, physics, WaitForFixedUpdate), Update, Invokes,
        // coroutines, LateUpdate, then the objects destroyed during the frame.
        internal static void Frame()
        {
            keysDown.UnionWith(keysPending);
            keysPending.Clear();
            frameCount++;
            deltaUs = (long)Math.Round(FrameUs * (double)timeScale);
            timeUs += deltaUs;
            unscaledUs += FrameUs;
            SceneManager.StepLoads();
            RunStarts();
            while (fixedStepUs > 0 && fixedTimeUs + fixedStepUs <= timeUs)
            {
                fixedTimeUs += fixedStepUs;
                inFixed = true;
                RunStarts();
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                foreach (Coroutine c in routines.Where(c => c.waitFor is WaitForFixedUpdate).ToArray())
                {
                    Step(c);
                }
                inFixed = false;
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.frame != frameCount && Ready(c))
                {
                    Step(c);
                }
            }
            routines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                Array.ForEach(queued, Kill);
            }
            keysDown.Clear();
        }

        // A message by name: the most derived method with that many parameters, private ones too.
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        // An exception is logged and the frame goes on, as in Unity.
        static object Call(MonoBehaviour m, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
        }

        // Sends a message with no argument, or with the one given when the method takes it.
        internal static object Send(MonoBehaviour m, string name, object arg = null)
        {
            MethodInfo one = arg == null ? null : Method(m.GetType(), name, 1);
            if (one != null && one.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
            {
                return Call(m, one, new[] { arg });
            }
            MethodInfo none = Method(m.GetType(), name, 0);
            return none == null ? null : Call(m, none, null);
        }

        // To started, active and enabled behaviours in creation order.
        static void Broadcast(string name)
        {
            foreach (MonoBehaviour m in behaviours.ToArray())
            {
                MethodInfo method = m.live && m.started && !m.destroyed ? Method(m.GetType(), name, 0) : null;
                if (method != null)
                {
                    Call(m, method, null);
                }
            }
        }

        // Awake once the object is active, then OnEnable if enabled; Start waits for the next update.
        internal static void Wake(MonoBehaviour m)
        {
            if (buildingScene >= 0 || m.destroyed || !m.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.enabledValue && !m.live && !m.destroyed && m.gameObject.activeInHierarchy)
            {
                m.live = true;
                if (!m.started && !pendingStart.Contains(m))
                {
                    pendingStart.Add(m);
                }
                Send(m, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour m)
        {
            if (m.live)
            {
                m.live = false;
                Send(m, "OnDisable");
            }
        }

        // The object became active or inactive in the hierarchy: its components follow, and so do its
        // children that are active themselves. Deactivation stops coroutines.
        internal static void SetActiveTree(GameObject go, bool active)
        {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active)
                {
                    Wake(m);
                }
                else
                {
                    StopRoutines(m);
                    Disable(m);
                }
            }
            foreach (Transform child in go.transform.children.Where(c => c.gameObject.activeSelf).ToArray())
            {
                SetActiveTree(child.gameObject, active);
            }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour m = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (m.live && !m.started && !m.destroyed)
                {
                    m.started = true;
                    if (Send(m, "Start") is IEnumerator routine)
                    {
                        StartRoutine(m, routine);
                    }
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour m, string name, float delay, float every) =>
            invokes.Add(new Invocation { owner = m, method = name, at = timeUs + Us(delay), every = every < 0 ? -1 : Us(every) });

        // Due calls in the order they fall due; a repeating one at most once a frame.
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.at <= timeUs).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(i))
                {
                    continue;
                }
                if (i.every < 0)
                {
                    invokes.Remove(i);
                }
                i.at += i.every;
                MethodInfo method = Method(i.owner.GetType(), i.method, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                }
                else
                {
                    Call(i.owner, method, null);
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator routine)
        {
            if (m.destroyed || m.gameObject == null || !m.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = m, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour m) => routines.ForEach(c => c.done |= c.owner == (object)m);

        static bool Ready(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds _: return timeUs >= c.resumeAt;
                case WaitForFixedUpdate _: return false;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // Runs the routine to its next yield; a yielded IEnumerator runs as a coroutine of its own, and
        // whoever waits on a finished one goes on at once.
        static void Step(Coroutine c)
        {
            if (c.done)
            {
                return;
            }
            c.frame = inFixed ? c.frame : frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (c.done || !more)
            {
                c.done = true;
                foreach (Coroutine waiting in routines.Where(r => r.waitFor == c).ToArray())
                {
                    waiting.waitFor = null;
                    Step(waiting);
                }
                return;
            }
            object wait = c.routine.Current;
            if (wait is IEnumerator nested)
            {
                wait = StartRoutine(c.owner, nested);
            }
            c.resumeAt = wait is WaitForSeconds w ? timeUs + Us(w.seconds) : 0;
            c.waitFor = wait is Coroutine sub && sub.done ? null : wait;
            if (wait != null && c.waitFor == null)
            {
                Step(c);
            }
        }

        // Destroys at once, after OnDisable and OnDestroy.
        internal static void Kill(Object o)
        {
            // Destroying a Transform does nothing here and reports nothing, whereas Unity also
            // refuses it but logs an error.
            if (o.destroyed || o is Transform)
            {
                return;
            }
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    SetActiveTree(go, false);
                }
                Component[] parts = go.GetComponentsInChildren<Component>(true);
                foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>().Where(m => m.awoken))
                {
                    Send(m, "OnDestroy");
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (Component c in parts)
                {
                    c.gameObject.destroyed = true;
                    Forget(c);
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (o is MonoBehaviour m)
            {
                StopRoutines(m);
                Disable(m);
                if (m.awoken)
                {
                    Send(m, "OnDestroy");
                }
            }
            if (o is Component part)
            {
                part.gameObject.components.Remove(part);
                Forget(part);
            }
            o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m)
            {
                m.live = false;
                behaviours.Remove(m);
                pendingStart.Remove(m);
                invokes.RemoveAll(i => i.owner == (object)m);
                StopRoutines(m);
            }
        }
    }
}
