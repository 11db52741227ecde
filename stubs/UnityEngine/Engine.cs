// Stand-in for what the Unity player does each frame (Start, Update, coroutines, box contacts, OnGUI,
// Destroy, level loading) and for its static services: Time, Input, Screen, Application, Resources,
// Debug, PlayerPrefs, GUI. The host (play/ or a test) builds the level and calls Engine.Step;
// a level asked for by LoadLevel is built at the start of the next step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static string levelToLoad;
        static double time;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
            public WWW www;
        }

        public static void Step(float deltaTime)
        {
            if (levelToLoad != null)
            {
                var level = levelToLoad;
                levelToLoad = null;
                roots.Clear();
                routines.Clear();
                touching.Clear();
                Application.loader(level);
            }
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy || !InScene(r.owner.transform)) routines.Remove(r);
                else if (r.frame < frame && time >= r.until && (r.www == null || r.www.isDone) && !Advance(r)) routines.Remove(r);
            }
            Contacts();
            GUI.drawn.Clear();
            foreach (var b in Behaviours().Where(b => b.started))
                Call(b, "OnGUI");
            foreach (var go in destroyed)
            {
                go.transform.parent = null;
                roots.Remove(go.transform);
            }
            destroyed.Clear();
            Input.Clear();
        }

        internal static void LoadLevel(string name) => levelToLoad = name;

        static bool InScene(Transform t) => t.parent == null ? roots.Contains(t) : InScene(t.parent);

        static IEnumerable<GameObject> Active(IEnumerable<Transform> level) =>
            level.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t.gameObject));

        static List<MonoBehaviour> Behaviours() =>
            Active(roots.ToList()).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            r.www = r.body.Current as WWW;
            return true;
        }

        internal static void Call(object target, string method, object value = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // 两个盒子开始或停止重叠: 有一个是触发器时 OnTriggerEnter, 否则 OnCollisionEnter/OnCollisionExit
        static void Contacts()
        {
            // Every pair of overlapping enabled boxes exchanges contact messages even when neither
            // has a Rigidbody, unlike Unity, which sends trigger and collision messages only when
            // at least one of the pair has a Rigidbody.
            var boxes = Active(roots.ToList()).SelectMany(go => go.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
                Touch(a, b, "Enter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
                Touch(a, b, "Exit");
            touching = now;
        }

        static void Touch(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.SendMessage("OnTrigger" + phase, b);
                b.SendMessage("OnTrigger" + phase, a);
            }
            else
            {
                a.SendMessage("OnCollision" + phase, new Collision { collider = b });
                b.SendMessage("OnCollision" + phase, new Collision { collider = a });
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase { Began }

    public enum KeyCode { Escape }

    // 一个触摸或一个按键只持续一帧
    public static class Input
    {
        static Touch? touch;
        static KeyCode? key;
        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static void Tap(float x, float y) => touch = new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) };
        public static void Press(KeyCode k) => key = k;
        internal static void Clear() => (touch, key) = (null, null);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a settable field, fixed at 1024 by 768 unless assigned, unlike Unity,
        /// where it reports the real display.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Reachability is a settable field starting as local network, unlike Unity, which reports
        /// the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static Action<string> loader;
        public static bool quit;
        public static string openedURL;
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        /// <summary>
        /// Quit only sets a flag for the host to read, and frames go on; in Unity the player
        /// closes.
        /// </summary>
        public static void Quit() => quit = true;
        /// <summary>
        /// OpenURL only records the last address, unlike Unity, which hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) => openedURL = url;
    }

    public static class Resources
    {
        // 声音是美术资源: 给出一个以路径命名的 AudioClip
        public static Object Load(string path) => new AudioClip { name = path };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("  log: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are lost when the process ends, unlike Unity's
        /// PlayerPrefs, which persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        /// <summary>
        /// Label only records the text for this frame and draws nothing.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
    }
}
