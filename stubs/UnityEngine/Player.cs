// Stand-in for the Unity engine (not Unity itself): MonoBehaviour, coroutines and the frame loop
// that Unity's player runs (Awake, Start before the first Update, Update, coroutines, end of frame,
// destroys). Player is the host's side of it: the start and the tests call it to run frames and to
// feed the input that a device would give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal object waitingOn;
        internal int frame;
        internal float until;
        internal bool done;
        internal Coroutine waiter;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awoken, started;

        internal void ResetState()
        {
            coroutines = new List<Coroutine>();
            awoken = started = false;
        }

        /// Runs the coroutine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            // A method that is not a coroutine is only called.
            return method.Invoke(this, null) is IEnumerator routine ? Begin(routine, methodName) : null;
        }

        /// Stops every coroutine of this behaviour that was started with that method name.
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.methodName == methodName)) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = this, methodName = methodName, routine = routine };
            coroutines.Add(c);
            Player.Step(c);
            return c;
        }
    }

    public static class Player
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static KeyCode? keyUp, nextKeyUp;

        static int frameCount;
        static float time;
        /// The object the event system has selected; it gets OnUpdateSelected every frame.
        public static GameObject selected;
        /// Set by Application.Quit.
        public static bool quit;

        /// Empties the scene, as a new start of the player would.
        public static void Reset()
        {
            roots.Clear(); destroyed.Clear(); running.Clear();
            Input.location = new LocationService();
            keyUp = nextKeyUp = null; selected = null; quit = false;
            frameCount = 0; time = 0f;
        }

        /// Takes an object tree out of the scene: it becomes a template (a prefab) that only Instantiate uses.
        public static GameObject Template(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// The key is released in the next frame.
        public static void KeyUp(KeyCode key) { nextKeyUp = key; }

        internal static bool IsKeyUp(KeyCode key) { return keyUp == key; }

        /// The active objects of the scene, depth first.
        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<GameObject>(roots.Where(r => r.active).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                    if (go.transform.children[i].gameObject.active) stack.Push(go.transform.children[i].gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (float end = time + seconds - FrameTime / 2; time < end && !quit;) Frame();
        }

        public static void Frame()
        {
            keyUp = nextKeyUp;
            nextKeyUp = null;
            var behaviours = SceneObjects().ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours) if (b.go.activeInHierarchy) Call(b, "Update");
            if (selected != null && selected.activeInHierarchy)
                for (var t = selected.transform; t != null; t = t.parent)
                {
                    var handler = t.gameObject.GetComponent<IUpdateSelectedHandler>();
                    if (handler == null) continue;
                    handler.OnUpdateSelected(new BaseEventData { selectedObject = selected });
                    break;
                }
            Resume(c => !(c.waitingOn is WaitForEndOfFrame) && c.frame < frameCount && (!(c.waitingOn is WaitForSeconds) || time >= c.until));
            DestroyNow();
            Resume(c => c.waitingOn is WaitForEndOfFrame && c.frame <= frameCount);
            DestroyNow();
            frameCount++;
            time += FrameTime;
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            running.RemoveAll(c => c.done || !c.owner.go.activeInHierarchy);
            var now = running.Where(ready).ToList();
            running.RemoveAll(now.Contains);
            foreach (var c in now) Step(c);
        }

        internal static void Step(Coroutine c)
        {
            if (c.done) return;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
            }
            catch (Exception e)
            {
                Debug.Log(e);
                Finish(c);
                return;
            }
            if (c.done) return;
            var current = c.routine.Current;
            if (current is Coroutine child && !child.done) { child.waiter = c; return; }
            c.waitingOn = current;
            c.frame = frameCount;
            if (current is WaitForSeconds wait) c.until = time + wait.seconds;
            running.Add(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
            var waiter = c.waiter;
            c.waiter = null;
            if (waiter != null) Step(waiter);
        }

        static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        static void DestroyNow()
        {
            foreach (var obj in destroyed.ToList())
            {
                var go = obj as GameObject;
                if (go == null) continue;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                go.active = false;
            }
            destroyed.Clear();
        }
    }
}
