// Stand-in for the Unity engine (UnityEngine). It is not Unity: a small engine of its own with only
// the members that the game's scripts, the start and the tests call. It runs the frame loop,
// messages, coroutines, transforms and a plain sphere physics as Unity runs them, and renders
// nothing. Engine is the host's side: what a scene file and a player would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const int UI_LAYER = 8;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();
        internal static List<Component> Loading;
        internal static bool InEndOfFrame;

        public static void RegisterScene(string name, Action build) { Scenes[name] = build; }

        /// <summary>
        /// Builds a scene as Unity loads one: every object is made and its empty serialized fields
        /// filled before any Awake; then Awake, then OnEnable for the enabled ones.
        /// </summary>
        public static void Load(Action build)
        {
            List<Component> loading = Loading = new List<Component>();
            build();
            for (int i = 0; i < loading.Count; i++)
                FillFields(loading[i]);
            Loading = null;
            foreach (Component c in loading.Where(c => c.gameObject.activeInHierarchy))
                c.Wake();
            foreach (Component c in loading)
                c.Refresh();
        }

        internal static void LoadScene(string name) { Load(Scenes[name]); }

        /// <summary>
        /// Ends the scene and all that runs in it, so that a new one starts from nothing.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects)
                go.Destroyed = true;
            Objects.Clear();
            Routines.Clear();
            Touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Application.targetFrameRate = -1;
            Screen.Reset();
            Input.acceleration = Vector3.zero;
            AudioSource.Played.Clear();
            AudioListener.volume = 1;
        }

        /// <summary>
        /// Every frame advances time by a fixed 1/targetFrameRate seconds, or by 1/30 s while no
        /// rate is set. Unity instead measures deltaTime from real elapsed time. Run(2) at the
        /// default rate therefore steps exactly 60 frames.
        /// </summary>
        static int Rate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }

        /// <summary>
        /// One frame: Start, physics, Update, coroutines, OnGUI, then end-of-frame coroutines.
        /// </summary>
        public static void Frame()
        {
            float step = 1f / Rate;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour mb in Live<MonoBehaviour>().Where(mb => !mb.Started))
            {
                mb.Started = true;
                if (mb.Send("Start") is IEnumerator routine)
                    mb.StartCoroutine(routine);
            }
            // Physics moves once per frame here, before Update, using the frame's scaled
            // deltaTime. No FixedUpdate is ever sent. Unity instead steps physics on its own fixed
            // timestep and calls FixedUpdate there.
            Physics();
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                mb.Send("Update");
            RunRoutines(false);
            // OnGUI is sent once per frame, so each label or button appears once in Drawn. Unity
            // calls OnGUI several times per frame, at least once for layout and once for repaint.
            GUI.Drawn.Clear();
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                mb.Send("OnGUI");
            RunRoutines(true);
            Input.Down.Clear();
        }

        public static void Run(float seconds)
        {
            for (int frames = Mathf.RoundToInt(seconds * Rate); frames > 0; frames--)
                Frame();
        }

        static List<T> Live<T>() where T : Component
        {
            return Objects.ToList().SelectMany(go => go.Components.OfType<T>()).Where(c => c.IsLive).ToList();
        }

        static void RunRoutines(bool endOfFrame)
        {
            InEndOfFrame = endOfFrame;
            foreach (Routine r in Routines.ToList())
                if (!r.Done && r.IsReady(endOfFrame))
                    r.Step();
            Routines.RemoveAll(r => r.Done);
            InEndOfFrame = false;
        }

        /// <summary>
        /// Bodies that are not kinematic move by their velocity. Colliders are spheres: when a
        /// moving body starts to overlap another collider, both get OnCollisionEnter, or
        /// OnTriggerEnter where either is a trigger. The interface's layer takes no part.
        /// </summary>
        static void Physics()
        {
            List<Rigidbody> bodies = Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.Components.OfType<Rigidbody>()).Where(r => !r.isKinematic).ToList();
            // Bodies keep their velocity exactly as set, with no gravity, drag or push-back on
            // contact. In Unity a non-kinematic Rigidbody falls under gravity by default, and
            // colliding bodies are pushed apart.
            foreach (Rigidbody body in bodies)
                body.transform.position += body.velocity * Time.deltaTime;
            List<Collider> colliders = Live<Collider>().Where(c => c.gameObject.layer != UI_LAYER).ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Only non-kinematic bodies on active objects can start a contact, so two colliders
            // without such a body never meet. Unity still sends trigger messages when a kinematic
            // body's collider enters a trigger. Contacts only begin here: no Stay or Exit messages
            // are ever sent.
            foreach (Collider a in colliders.Where(c => bodies.Contains(c.GetComponent<Rigidbody>())))
                foreach (Collider b in colliders.Where(b => b != a && b.gameObject != a.gameObject))
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius
                        && !now.Contains((b, a)))
                        now.Add((a, b));
            foreach ((Collider a, Collider b) in now.Where(pair => !Touching.Contains(pair)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b, false);
                    b.gameObject.SendMessage("OnTriggerEnter", a, false);
                    continue;
                }
                Vector3 relative = Velocity(a) - Velocity(b);
                a.gameObject.SendMessage("OnCollisionEnter", new Collision(relative), false);
                b.gameObject.SendMessage("OnCollisionEnter", new Collision(relative), false);
            }
            Touching.Clear();
            Touching.UnionWith(now);
        }

        static Vector3 Velocity(Collider c)
        {
            Rigidbody r = c.GetComponent<Rigidbody>();
            return r == null || r.isKinematic ? Vector3.zero : r.velocity;
        }

        /// <summary>
        /// A serialized field of a component type that the scene left empty gets the child of that
        /// name, or a new one carrying that component, as a scene file would hold it.
        /// </summary>
        static void FillFields(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized)
                        continue;
                    Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (!typeof(Component).IsAssignableFrom(type) || f.GetValue(c) is Array { Length: > 0 } || (!f.FieldType.IsArray && f.GetValue(c) != null))
                        continue;
                    Component found = c.GetComponentsInChildren<Component>(true).FirstOrDefault(x => x.name == f.Name && type.IsInstanceOfType(x));
                    if (found == null)
                    {
                        var child = new GameObject(f.Name) { layer = c.gameObject.layer };
                        child.transform.SetParent(c.transform, false);
                        found = child.AddComponent(type);
                    }
                    if (!f.FieldType.IsArray)
                    {
                        f.SetValue(c, found);
                        continue;
                    }
                    Array array = Array.CreateInstance(type, 1);
                    array.SetValue(found, 0);
                    f.SetValue(c, array);
                }
        }
    }

    internal class Routine
    {
        public MonoBehaviour Owner;
        public IEnumerator Body;
        public Coroutine Handle;
        public object Wait;
        public int Frame;
        public bool Done, Running, InEndOfFrame;

        public bool IsReady(bool endOfFrame)
        {
            switch (Wait)
            {
                case WaitForEndOfFrame _: return endOfFrame && (Frame < Time.frameCount || !InEndOfFrame);
                case WaitForSeconds w: return !endOfFrame && Time.time >= w.Until;
                case Coroutine c: return !endOfFrame && c.Routine.Done;
                case WWW w: return !endOfFrame && w.isDone;
                case AssetBundleRequest a: return !endOfFrame && a.isDone;
                default: return !endOfFrame && Frame < Time.frameCount;
            }
        }

        public void Step()
        {
            Running = true;
            try
            {
                if (Body.MoveNext())
                {
                    Wait = Body.Current;
                    Frame = Time.frameCount;
                    InEndOfFrame = Engine.InEndOfFrame;
                    if (Wait is WaitForSeconds w)
                        w.Until = Time.time + w.Seconds;
                }
                else
                    Done = true;
            }
            catch (Exception e)
            {
                Running = false;
                Debug.Log("Exception in a coroutine of " + Owner.name + ": " + e.Message);
                Fail();
                return;
            }
            Running = false;
            if (Done)
                (Body as IDisposable)?.Dispose();
        }

        /// <summary>
        /// A failed coroutine fails the ones that wait on it, so that their finally blocks run.
        /// </summary>
        void Fail()
        {
            Stop();
            foreach (Routine waiting in Engine.Routines.Where(r => !r.Done && r.Wait == Handle).ToList())
                waiting.Fail();
        }

        public void Stop()
        {
            if (Done)
                return;
            Done = true;
            if (!Running)
                (Body as IDisposable)?.Dispose();
        }
    }

    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsDestroyed, bNull = ReferenceEquals(b, null) || b.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal virtual bool IsDestroyed { get { return Destroyed; } }

        /// <summary>
        /// Does nothing: Reset still destroys this object with all the others. In Unity the object
        /// would survive later scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Components of the given type on active objects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.Components)
                .Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
            foreach (Component c in GetComponentsInChildren<Component>(true))
                c.Refresh();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Components.Add(c);
            if (Engine.Loading != null)
                Engine.Loading.Add(c);
            else if (activeInHierarchy)
            {
                c.Wake();
                c.Refresh();
            }
            return c;
        }

        public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return new T[0];
            return Components.OfType<T>().Concat(transform.Children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        /// <summary>
        /// Calls the named method, private or inherited, on every component of the object.
        /// </summary>
        public void SendMessage(string methodName, object value = null, bool requireReceiver = true)
        {
            bool received = false;
            foreach (Component c in Components.ToList())
                received |= c.Has(methodName) && c.Send(methodName, value) != Missing.Value;
            if (!received && requireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        bool _awake, _live;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool IsDestroyed { get { return gameObject.Destroyed; } }
        internal virtual bool IsOn { get { return true; } }
        internal bool IsLive { get { return _live && !IsDestroyed; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal void Wake()
        {
            if (_awake)
                return;
            _awake = true;
            Send("Awake");
        }

        /// <summary>
        /// Wakes the component when its object becomes active, and sends OnEnable or OnDisable
        /// when it starts or stops running.
        /// </summary>
        internal void Refresh()
        {
            if (IsDestroyed || Engine.Loading != null && Engine.Loading.Contains(this))
                return;
            if (gameObject.activeInHierarchy)
                Wake();
            bool live = _awake && IsOn && gameObject.activeInHierarchy;
            if (live == _live)
                return;
            _live = live;
            Send(live ? "OnEnable" : "OnDisable");
            if (!gameObject.activeInHierarchy)
                foreach (Routine r in Engine.Routines.Where(r => r.Owner == this))
                    r.Stop();
        }

        internal bool Has(string methodName) { return Method(methodName) != null; }

        internal object Send(string methodName, object value = null)
        {
            MethodInfo m = Method(methodName);
            if (m == null)
                return Missing.Value;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + name + "." + methodName + ": " + e.InnerException);
                return null;
            }
        }

        MethodInfo Method(string methodName)
        {
            if (Methods.TryGetValue((GetType(), methodName), out MethodInfo found))
                return found;
            for (Type t = GetType(); t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            return Methods[(GetType(), methodName)] = found;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Refresh();
            }
        }

        internal override bool IsOn { get { return _enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + name + " is inactive!");
                return null;
            }
            var r = new Routine { Owner = this, Body = routine };
            r.Handle = new Coroutine { Routine = r };
            Engine.Routines.Add(r);
            r.Step();
            return r.Handle;
        }

        public void StopCoroutine(Coroutine routine) { routine.Routine.Stop(); }

        public void StopAllCoroutines()
        {
            foreach (Routine r in Engine.Routines.Where(r => r.Owner == this))
                r.Stop();
        }
    }

    public sealed class Coroutine
    {
        internal Routine Routine;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;
        internal float Until;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform _parent;
        Vector3 _localPosition, _localScale = Vector3.one;
        Quaternion _localRotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position and rotation, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            _parent?.Children.Remove(this);
            _parent = value;
            _parent?.Children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
            foreach (Component c in GetComponentsInChildren<Component>(true))
                c.Refresh();
        }

        public int childCount { get { return Children.Count; } }
        public Transform GetChild(int index) { return Children[index]; }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { set { _localRotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(_localRotation) * ((_parent == null ? point : _parent.InverseTransformPoint(point)) - _localPosition);
            return new Vector3(p.x / _localScale.x, p.y / _localScale.y, p.z / _localScale.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class Renderer : Behaviour { }

    public class Camera : Behaviour { }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Every collider here is a sphere with this radius around its transform's position,
        /// ignoring scale. Unity's base Collider has no radius, and a SphereCollider defaults to
        /// 0.5.
        /// </summary>
        public float radius = 1;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        internal Collision(Vector3 relative) { relativeVelocity = relative; }

        public Vector3 relativeVelocity { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// What played since the host last read it: the stand-in's only sound.
        /// </summary>
        public static readonly List<string> Played = new List<string>();

        /// <summary>
        /// Stored only; it changes nothing about what Play records.
        /// </summary>
        public float pitch = 1;

        /// <summary>
        /// Playing only appends the object's name to Played. No sound is made, and a source can be
        /// recorded any number of times.
        /// </summary>
        public void Play() { Played.Add(name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
        public static int frameCount;
    }

    public enum KeyCode { Escape, P }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();

        /// <summary>
        /// Device tilt; the host sets it.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key) { return Down.Contains(key); }

        /// <summary>
        /// The host's key press: down for the next frame.
        /// </summary>
        public static void Press(KeyCode key) { Down.Add(key); }
    }

    public enum ScreenOrientation { LandscapeLeft }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        public static int width, height;
        public static bool fullScreen;

        /// <summary>
        /// The monitor's mode.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; } }

        internal static void Reset() { SetResolution(960, 600, false); }

        /// <summary>
        /// The refresh rate argument is ignored, and currentResolution keeps its fixed 1920 by 1080
        /// at 60 regardless of what is set here.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate = 0)
        {
            width = w;
            height = h;
            fullScreen = full;
        }

        static Screen() { Reset(); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        /// <summary>
        /// Only logs the address; no browser is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>
        /// Builds the registered scene at once, before returning, through Engine.Load. A name that
        /// was never registered throws KeyNotFoundException from the dictionary.
        /// </summary>
        public static void LoadLevelAdditive(string name) { Engine.LoadScene(name); }
    }

    /// <summary>
    /// Kept in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Each Get reads the whole file and each Set rewrites it at once, one key=value per line.
        /// Unity keeps these values in a platform store such as the registry or a plist, not in a
        /// working-folder text file.
        /// </summary>
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static void Set(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static string Get(string key) { return Load().TryGetValue(key, out string value) ? value : null; }

        public static float GetFloat(string key, float defaultValue) { return Get(key) is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue) { return Get(key) is string v ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GUI
    {
        /// <summary>
        /// What OnGUI drew this frame, with its colour: the stand-in's only screen.
        /// </summary>
        public static readonly List<(string Text, Color Color)> Drawn = new List<(string, Color)>();

        public static Color color = Color.white;
    }

    public static class GUILayout
    {
        /// <summary>
        /// Records the label and the current GUI.color, and always returns false, so no button is
        /// ever clicked. Unity returns true in the frame the button is pressed.
        /// </summary>
        public static bool Button(string text)
        {
            GUI.Drawn.Add((text, GUI.color));
            return false;
        }
    }

    /// <summary>
    /// Local files only, read at once from a file: address; a bare path is no address. There is no
    /// network here, so any other address ends in an error.
    /// </summary>
    public sealed class WWW
    {
        byte[] _bytes;

        /// <summary>
        /// The version is ignored and nothing is cached; a file address is read fresh on every
        /// call.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var www = new WWW();
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (!url.Contains("://"))
                www.error = "Not a URL: " + url;
            else if (!url.StartsWith("file://"))
                www.error = "Cannot reach " + url + ": there is no network here";
            else if (!File.Exists(path))
                www.error = "No file at " + path;
            else
                www._bytes = File.ReadAllBytes(path);
            return www;
        }

        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public string error { get; private set; }

        public AssetBundle assetBundle
        {
            get { return new AssetBundle { mainAsset = new Object { name = System.Text.Encoding.UTF8.GetString(_bytes).Trim() } }; }
        }
    }

    /// <summary>
    /// A stand-in bundle file holds the name of its main GameObject.
    /// </summary>
    public sealed class AssetBundle
    {
        public Object mainAsset { get; internal set; }

        /// <summary>
        /// Always makes a new, active GameObject with the requested name, ignoring the type and
        /// what the bundle holds. The object joins the scene at once, whereas a Unity asset only
        /// enters a scene when instantiated. The request is done immediately rather than
        /// asynchronously.
        /// </summary>
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = new GameObject(name) }; }
    }

    public sealed class AssetBundleRequest
    {
        public Object asset { get; internal set; }
        public bool isDone { get { return true; } }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static int seed { set { _random = new System.Random(value); } }
        public static float value { get { return (float)_random.NextDouble(); } }
        public static int Range(int min, int max) { return min < max ? _random.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0, 2 * Mathf.PI), r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI, Rad2Deg = 180 / PI, Deg2Rad = PI / 180;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public float magnitude { get { return Mathf.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static float Angle(Vector3 from, Vector3 to)
        {
            float d = from.magnitude * to.magnitude;
            return d < 1e-10f ? 0 : (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1, 1)) * Mathf.Rad2Deg;
        }

        public override string ToString() { return FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})"); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized * Mathf.Sin(angle * Mathf.Deg2Rad / 2);
            return new Quaternion(n.x, n.y, n.z, Mathf.Cos(angle * Mathf.Deg2Rad / 2));
        }

        /// <summary>
        /// Unity's order: about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized, r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.magnitude < 0.5f)
                return AngleAxis(f.y > 0 ? -90 : 90, Vector3.right);
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = Mathf.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
        }

        /// <summary>
        /// A normalized blend along the shorter way.
        /// </summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}
