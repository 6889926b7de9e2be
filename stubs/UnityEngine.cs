// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that src/ calls,
// behaving as the scripts expect of Unity, plus Host, the small host side that example/ and tests/
// use to register and load scenes and to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0f)
        {
            // Destroying a component here removes its whole GameObject, along with every object
            // below it, at the end of the first frame past the delay. Unity's Destroy on a
            // component removes only that component.
            Host.destroys.Add((obj as GameObject ?? ((Component)obj).gameObject, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool self = true, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            self = value;
            if (value) Host.Wake();
            else Host.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Host.behaviours.Add(b);
                Host.Wake();
            }
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) found |= Host.Call(b, methodName, value);
            if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also accepts a path with '/' separators.
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName, object value)
        {
            var body = (IEnumerator)Host.Method(this, methodName, 1).Invoke(this, new[] { value });
            Host.Step(new Routine { owner = this, body = body, name = methodName });
        }

        public void StopCoroutine(string methodName)
        {
            Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public void StopAllCoroutines()
        {
            Host.routines.RemoveAll(r => r.owner == this);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // The repeat runs here as a coroutine, so StopAllCoroutines ends it. Unity's
            // StopAllCoroutines leaves InvokeRepeating running.
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                if (!Host.Call(this, methodName, null)) Debug.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class HideInInspector : Attribute { }

    public class Transform : Component
    {
        /// <summary>
        /// The position ignores the parent, so moving a parent leaves its children where they are.
        /// In Unity, children follow their parent.
        /// </summary>
        public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
        Transform up;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return up; }
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

        // Rotates by the euler angles as Unity does: z first, then x, then y.
        public Vector3 TransformDirection(Vector3 v)
        {
            double a = eulerAngles.x * Math.PI / 180, b = eulerAngles.y * Math.PI / 180, c = eulerAngles.z * Math.PI / 180;
            v = new Vector3((float)(v.x * Math.Cos(c) - v.y * Math.Sin(c)), (float)(v.x * Math.Sin(c) + v.y * Math.Cos(c)), v.z);
            v = new Vector3(v.x, (float)(v.y * Math.Cos(a) - v.z * Math.Sin(a)), (float)(v.y * Math.Sin(a) + v.z * Math.Cos(a)));
            return new Vector3((float)(v.x * Math.Cos(b) + v.z * Math.Sin(b)), v.y, (float)(v.z * Math.Cos(b) - v.x * Math.Sin(b)));
        }

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }
    public class AnimationClip : Object { }
    public class Animator : Behaviour { }
    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

    public class AnimationState
    {
        public float speed = 1f;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        string playing;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
        public AnimationState this[string name] { get { return states.TryGetValue(name, out var s) ? s : null; } }
        /// <summary>
        /// Play only records the name. The clip given to AddClip is ignored, and a state counts as
        /// playing until the next Play, whatever its wrap mode. Unity stops a clip that is not
        /// looping once it ends.
        /// </summary>
        public bool IsPlaying(string name) { return playing == name; }

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation))
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            playing = animation;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play sets isPlaying even on a disabled source, and it stays true until Stop. Unity
        /// refuses to play a disabled source and clears isPlaying when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Collider : Component { }

    // The ground is the plane y = 0: Move stops there, and the controller is grounded while on it.
    public class CharacterController : Collider
    {
        public bool isGrounded { get { return transform.position.y <= 0f; } }

        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            transform.position = new Vector3(p.x, Math.Max(p.y, 0f), p.z);
        }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1f;
        internal static double time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    // Ints by key; Save writes them to a file in the working folder and a new run reads them back.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> data;

        static Dictionary<string, int> Data
        {
            get
            {
                return data ?? (data = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>());
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteAll() { Data.Clear(); }
        public static void Save() { File.WriteAllLines(file, Data.Select(p => p.Key + "=" + p.Value)); }
        internal static void Reload() { data = null; }
    }

    // Loads take effect at the end of the frame; Quit and OpenURL are only recorded and logged.
    public static class Application
    {
        public static bool quit;
        public static readonly List<string> openedURLs = new List<string>();

        public static void LoadLevel(int index) { Host.next = index.ToString(); }
        public static void LoadLevel(string name) { Host.next = name; }
        public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("Application.OpenURL " + url); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
    }

    public enum AndroidActivityIndicatorStyle { DontShow, Large }

    public static class Handheld
    {
        /// <summary>
        /// Both methods are empty here, so no activity indicator is ever shown, whereas Unity's
        /// Handheld shows the platform's spinner on mobile.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public string name;
        public double at;
        public int frame;
    }

    /// <summary>
    /// The host's side, for example/ and tests/ only: scene builders by build index and name, loads,
    /// frames, a key pressed for a frame and the joystick's axes.
    /// </summary>
    public static class Host
    {
        public static string scene;
        internal static string next;
        internal static int frame;
        internal static bool loading;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject target, double at)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<string, (string name, Action build)> builders = new Dictionary<string, (string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Register(int index, string name, Action build)
        {
            builders[index.ToString()] = builders[name] = (name, build);
        }

        public static void Load(int index) { Load(index.ToString()); }

        // Destroys the scene's objects, builds the next one, then wakes its active behaviours.
        public static void Load(string key)
        {
            Clear();
            loading = true;
            builders[key].build();
            loading = false;
            scene = builders[key].name;
            Wake();
        }

        static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            next = null;
            objects.Clear(); behaviours.Clear(); routines.Clear(); destroys.Clear();
        }

        /// <summary>A new run of the program: nothing of the last one is left but the saved PlayerPrefs.</summary>
        public static void Reset()
        {
            Clear();
            scene = null;
            Time.time = 0; Time.timeScale = 1f; AudioListener.pause = false;
            Application.quit = false; Application.openedURLs.Clear();
            Input.pressed.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
            PlayerPrefs.Reload();
            ConsoliAds.instance = null;
            Soomla.Store.SoomlaStore.Reset();
        }

        public static void Press(KeyCode key) { Input.pressed.Add(key); }
        public static void SetAxis(string name, float value) { UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes[name] = value; }

        public static void Run(float seconds, float step = 0.1f)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame(step);
        }

        // One frame: Start for what has not started, then FixedUpdate, Update, coroutines, LateUpdate,
        // delayed destroys and a pending load.
        public static void Frame(float seconds = 0.1f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live(false)) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate runs exactly once per frame here, using that frame's deltaTime. Unity
            // runs it on its own fixed time step, zero or more times per frame.
            foreach (var b in Live(true)) Call(b, "FixedUpdate", null);
            foreach (var b in Live(true)) Call(b, "Update", null);
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && Time.time + 1e-4 >= r.at) Step(r);
            foreach (var b in Live(true)) Call(b, "LateUpdate", null);
            foreach (var d in destroys.Where(d => Time.time + 1e-4 >= d.at).ToArray())
            {
                destroys.Remove(d);
                foreach (var o in objects.Where(o => o == d.target || Below(o.transform, d.target.transform)).ToArray())
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    behaviours.RemoveAll(b => b.gameObject == o);
                    routines.RemoveAll(r => r.owner.gameObject == o);
                }
            }
            Input.pressed.Clear();
            if (next != null) Load(next);
        }

        static bool Below(Transform t, Transform top) { return t.parent != null && (t.parent == top || Below(t.parent, top)); }

        static MonoBehaviour[] Live(bool started)
        {
            return behaviours.Where(b => b.awake && b.started == started && b.enabled && b.gameObject.activeInHierarchy).ToArray();
        }

        internal static void Wake()
        {
            if (loading) return;
            // Only Awake is called when a behaviour wakes. The host never calls OnEnable,
            // OnDisable or OnDestroy, which Unity calls as behaviours are enabled, disabled and
            // destroyed.
            foreach (var b in behaviours.Where(b => !b.awake && b.gameObject.activeInHierarchy).ToArray())
            {
                b.awake = true;
                Call(b, "Awake", null);
            }
        }

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.at = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
            r.frame = frame;
            if (!routines.Contains(r)) routines.Add(r);
        }

        // Finds a method by name and parameter count, private ones included; null when there is none.
        internal static MethodInfo Method(MonoBehaviour b, string name, int count)
        {
            var key = (b.GetType(), name, count);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
            return m;
        }

        // Calls a method by name, private ones included; false when the behaviour has none.
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            var m = Method(b, name, arg == null ? 0 : 1);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
            return m != null;
        }
    }
}
