// Stand-in for the Unity engine's player loop: scenes, frames, coroutines and trigger messages.
// Not a Unity API; the start (player/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Length of one frame in unscaled seconds.</summary>
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
        private static readonly HashSet<(BoxCollider, BoxCollider)> Touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        private static int? pendingScene;
        private static long frame;

        public static bool QuitRequested { get; internal set; }

        public static string SceneName { get; private set; }

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double ResumeAt;
            public long YieldFrame;
        }

        /// <summary>Adds a scene to the build settings; the first one registered has build index 0.</summary>
        public static void RegisterScene(string name, Action build)
        {
            Scenes.Add((name, build));
        }

        /// <summary>Clears every scene object, routine and held key, and sets time back to its start.</summary>
        public static void Reset()
        {
            Unload();
            HeldKeys.Clear();
            Scenes.Clear();
            pendingScene = null;
            QuitRequested = false;
            Time.timeScale = 1;
            Time.time = 0;
            AudioListener.volume = 1;
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= Scenes.Count)
                throw new ArgumentException("Scene " + index + " is not in the build settings.");
            pendingScene = index;
        }

        internal static void RequestLoad(string name)
        {
            RequestLoad(Scenes.FindIndex(s => s.Name == name));
        }

        /// <summary>Loads the scene that was asked for, if any: the old scene's objects go, the new one is built.</summary>
        public static void ApplyPendingLoad()
        {
            if (pendingScene == null)
                return;
            int index = pendingScene.Value;
            pendingScene = null;
            Unload();
            SceneName = Scenes[index].Name;
            Scenes[index].Build();
            Console.WriteLine("Scene loaded: " + index + " " + SceneName);
        }

        /// <summary>Takes the object and its children out of the scene, to serve as a prefab that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            Objects.Remove(go);
            return go;
        }

        public static IReadOnlyList<GameObject> SceneObjects { get { return Objects; } }

        /// <summary>The loaded scene's objects go, with their routines and touching colliders.</summary>
        private static void Unload()
        {
            foreach (GameObject go in Objects)
                go.destroyed = true;
            Objects.Clear();
            Routines.Clear();
            Touching.Clear();
        }

        public static GameObject Find(string name)
        {
            return Objects.FirstOrDefault(go => go.name == name);
        }

        /// <summary>All scripts of the loaded scene.</summary>
        public static IEnumerable<MonoBehaviour> Scripts()
        {
            return Objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void HoldKey(KeyCode key)
        {
            HeldKeys.Add(key);
        }

        /// <summary>Lets that much unscaled time pass, frame by frame; stops early when the game quits.</summary>
        public static void Run(float seconds)
        {
            long frames = (long)Math.Round(seconds / FrameTime);
            for (long i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        /// <summary>
        /// One frame: Start for scripts that have not started, trigger messages (only while time runs),
        /// Update, then the coroutines that are due. Scaled time moves by FrameTime × Time.timeScale.
        /// </summary>
        public static void Frame()
        {
            ApplyPendingLoad();
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Live())
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            if (Time.deltaTime > 0)
                Triggers();
            foreach (MonoBehaviour script in Live())
                Send(script, "Update");
            foreach (Routine routine in Routines.ToList())
                if (routine.YieldFrame < frame && Time.time + 1e-6 >= routine.ResumeAt && Routines.Contains(routine))
                    Step(routine);
            HeldKeys.Clear();
            ApplyPendingLoad();
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return Scripts().Where(s => !s.destroyed && !s.gameObject.destroyed && s.enabled && s.gameObject.activeInHierarchy);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { Owner = owner, Body = body };
            Routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            Routines.Remove(routine);
            if (routine.Owner.gameObject.destroyed)
                return;
            bool more;
            try
            {
                more = routine.Body.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            if (!more)
                return;
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.ResumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            routine.YieldFrame = frame;
            Routines.Add(routine);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the script's method of that name, private or public, as Unity's messages do.</summary>
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!Messages.TryGetValue(key, out MethodInfo method))
            {
                method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Messages[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        private static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        /// <summary>
        /// Axis-aligned BoxCollider bounds that overlap send OnTriggerEnter, then OnTriggerStay each frame,
        /// then OnTriggerExit to the scripts on both objects; as in Unity, one of the two needs a Rigidbody.
        /// </summary>
        private static void Triggers()
        {
            List<BoxCollider> colliders = Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<BoxCollider>()).ToList();
            bool[] rigid = colliders.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if ((rigid[i] || rigid[j]) && a.bounds.Intersects(b.bounds))
                        now.Add((a, b));
                }
            foreach (var pair in now)
                Exchange(pair, Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToList())
                if (!pair.Item1.gameObject.destroyed && !pair.Item2.gameObject.destroyed)
                    Exchange(pair, "OnTriggerExit");
            Touching.Clear();
            Touching.UnionWith(now);
        }

        private static void Exchange((BoxCollider, BoxCollider) pair, string message)
        {
            foreach (MonoBehaviour script in pair.Item1.gameObject.GetComponents<MonoBehaviour>())
                Send(script, message, pair.Item2);
            foreach (MonoBehaviour script in pair.Item2.gameObject.GetComponents<MonoBehaviour>())
                Send(script, message, pair.Item1);
        }
    }
}
