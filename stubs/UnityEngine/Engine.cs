// Stand-in for the Unity engine (not Unity itself): the frame loop that sends the behaviours their
// messages, the coroutines, a plain physics step, and the scenes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float until;
        /// <summary>
        /// The end time is fixed when the object is made, so an instance kept and yielded again
        /// later does not wait, unlike Unity, which counts from each yield.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    /// <summary>The host's side: scenes to register, frames to run, state to clear.</summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
        internal static List<string> additive = new List<string>();
        internal static int level = -1;
        /// <summary>True once the game called Application.Quit.</summary>
        public static bool quitted;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static List<MonoBehaviour> waking;
        static double fixedTime;
        static int frame;

        /// <summary>Scenes are numbered in the order they are added, for Application.LoadLevel.</summary>
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        public static void Log(object message) { Console.Error.WriteLine(message); }

        /// <summary>Forgets every object, scene and setting, as a new start of the program.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            additive.Clear();
            scenes.Clear();
            coroutines.Clear();
            contacts.Clear();
            level = -1;
            quitted = false;
            fixedTime = Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.acceleration = Input.mousePosition = Vector3.zero;
            Input.SetMouseButton(false);
            Input.EndFrame();
            GUI.screen.Clear();
            PlayerPrefs.Reload();
        }

        /// <summary>Runs frames of 0.02 s each for the given unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FixedStep) && !quitted; i++)
                Frame();
        }

        /// <summary>One frame: Start where due, FixedUpdate and physics every 0.02 s of scaled time, Update, coroutines, OnGUI, then destroys and level loads.</summary>
        public static void Frame()
        {
            frame++;
            // Each frame advances a fixed 0.02 s times timeScale, not the wall-clock time that
            // Unity measures between frames.
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            for (; fixedTime + FixedStep <= Time.time + 1e-4; fixedTime += FixedStep)
            {
                Time.deltaTime = FixedStep;
                Send("FixedUpdate");
                Physics();
            }
            Time.deltaTime = FixedStep * Time.timeScale;
            Send("Update");
            foreach (var coroutine in coroutines.ToList())
                if (coroutine.frame != frame)
                    Step(coroutine);
            coroutines.RemoveAll(c => c.done);
            GUI.BeginPass();
            Send("OnGUI");
            GUI.EndPass();
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach (var gameObject in doomed.SelectMany(o => o.Tree()).ToList())
                Remove(gameObject);
            doomed.Clear();
            if (level >= 0)
            {
                foreach (var gameObject in objects.Where(o => !Root(o).keep).ToList())
                    Remove(gameObject);
                Build(scenes[level].build);
                level = -1;
            }
            foreach (var name in additive.ToList())
                Build(scenes.First(s => s.name == name).build);
            additive.Clear();
        }

        static GameObject Root(GameObject gameObject)
        {
            return gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            objects.Remove(gameObject);
            coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
        }

        /// <summary>Awake and Main of the behaviours added while a scene is built come once it is built, as after loading a scene file.</summary>
        static void Build(Action build)
        {
            waking = new List<MonoBehaviour>();
            build();
            var woken = waking;
            waking = null;
            woken.ForEach(Wake);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (waking != null)
            {
                waking.Add(behaviour);
                return;
            }
            Call(behaviour, "Awake");
            Call(behaviour, "Main");
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void Send(string message)
        {
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
            foreach (var behaviour in Live())
                if (!behaviour.gameObject.destroyed)
                    Call(behaviour, message);
        }

        /// <summary>Calls the behaviour's method of that name, if it has one; an exception is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour behaviour, string method, object argument = null)
        {
            var key = (behaviour.GetType(), method, argument == null);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
            try
            {
                return info?.Invoke(behaviour, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Log(behaviour.GetType().Name + "." + method + ": " + e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine, frame = frame };
            Step(coroutine);
            if (!coroutine.done)
                coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>Goes on to the next yield once what it waits for is over: a frame, seconds of scaled time, a WWW or another coroutine.</summary>
        static void Step(Coroutine coroutine)
        {
            bool ready = coroutine.wait is WaitForSeconds seconds ? Time.time >= seconds.until
                : coroutine.wait is Coroutine other ? other.done
                : !(coroutine.wait is WWW www) || www.isDone;
            if (!ready)
                return;
            try
            {
                coroutine.done = !coroutine.routine.MoveNext();
                coroutine.wait = coroutine.done ? null : coroutine.routine.Current;
            }
            catch (Exception e)
            {
                Log(coroutine.owner.GetType().Name + " coroutine: " + e);
                coroutine.done = true;
            }
        }

        /// <summary>Moves the bodies, then tells overlapping colliders: triggers get Enter, Stay and Exit; solid pairs get OnCollisionEnter.</summary>
        static void Physics()
        {
            var live = objects.Where(o => o.active).ToList();
            foreach (var body in live.Select(o => o.rigidbody).Where(b => b != null && !b.isKinematic))
                body.position = body.position + body.velocity * FixedStep;
            var colliders = live.SelectMany(o => o.components.OfType<Collider>()).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two colliders are tested as spheres even when neither object has a
                    // Rigidbody, where Unity sends these messages only if one of them has one.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                        continue;
                    touching.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger)
                        Tell(a, b, contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                    else if (!contacts.Contains((a, b)))
                        Tell(a, b, "OnCollisionEnter");
                }
            foreach (var (a, b) in contacts.Where(pair => !touching.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
                if (!a.gameObject.destroyed && !b.gameObject.destroyed)
                    Tell(a, b, "OnTriggerExit");
            contacts = touching;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(behaviour, message, message == "OnCollisionEnter" ? new Collision(other.transform) : (object)other);
        }
    }
}
