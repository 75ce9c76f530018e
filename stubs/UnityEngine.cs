// Stand-in for the Unity engine (namespace UnityEngine): a host program, not rebuilt. It holds the members that src/
// calls, and in Engine the host's part: build a scene, step frames, set a frame's input, report contacts, print events.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Like Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public static void Destroy(Object o) { Engine.pendingDestroy.Add(o); }
		public static void DontDestroyOnLoad(Object o) { Engine.kept.Add((GameObject)o); }
		/// <summary>
		/// Only a GameObject can be copied here, and a component argument fails the cast. Unity
		/// also accepts a component and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original, null); }
		/// <summary>
		/// The rotation argument is ignored, whereas Unity sets the copy's rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy((GameObject)original, position); }
		public static T[] FindObjectsOfType<T>() { return Engine.Live().OfType<T>().ToArray(); }
		public static Object[] FindObjectsOfType(System.Type type) { return Engine.Live().Where(type.IsInstanceOfType).ToArray(); }
		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		// The host builds scenes with this; typeof(RectTransform) among the types makes a UI object.
		public GameObject(string name, params System.Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (System.Type t in types.Where(t => t != typeof(RectTransform)))
				AddComponent(t);
			Engine.objects.Add(this);
		}

		public Component AddComponent(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Activation sends only Awake, and deactivation sends nothing. Unity also sends
			// OnEnable and OnDisable.
			if (value) Engine.Wake(this); else Engine.StopRoutines(this);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !Engine.pendingDestroy.Contains(g)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>()
		{
			return GetComponents<T>().Concat(transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T c = GetComponent<T>();
			foreach (Transform t in transform.children)
				if (c == null && t.gameObject.activeSelf)
					c = t.gameObject.GetComponentInChildren<T>();
			return c;
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		internal List<Engine.Routine> routines = new List<Engine.Routine>();

		// Runs the routine up to its first yield now; an inactive object starts none.
		public void StartCoroutine(IEnumerator routine)
		{
			if (gameObject.activeInHierarchy)
				Engine.Advance(this, new Engine.Routine { steps = routine });
		}
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
		public static void print(object message) { Engine.Log(message.ToString()); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition, eulerAngles, localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// The parent's rotation and scale are ignored, unlike Unity, where position is the
			// local position transformed by the whole parent transform.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = pos;
		}
		public Vector3 forward { get { return Rotated(new Vector3(0, 0, 1)); } }
		/// <summary>
		/// Here Rotate adds to eulerAngles. Unity composes the turn with the current rotation in
		/// local space, which gives other angles when more than one axis is turned.
		/// </summary>
		public void Rotate(Vector3 euler) { eulerAngles += euler; }
		public void Translate(Vector3 v) { position += Rotated(v); }
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, new Vector3(d.x, 0, d.z).magnitude), Mathf.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		// Unity's order: about z, then x, then y.
		Vector3 Rotated(Vector3 v)
		{
			Vector3 r = eulerAngles * Mathf.Deg2Rad;
			float x = v.x * Mathf.Cos(r.z) - v.y * Mathf.Sin(r.z), y = v.x * Mathf.Sin(r.z) + v.y * Mathf.Cos(r.z);
			float z = y * Mathf.Sin(r.x) + v.z * Mathf.Cos(r.x);
			y = y * Mathf.Cos(r.x) - v.z * Mathf.Sin(r.x);
			return new Vector3(x * Mathf.Cos(r.y) + z * Mathf.Sin(r.y), y, z * Mathf.Cos(r.y) - x * Mathf.Sin(r.y));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion { public static Quaternion identity { get { return new Quaternion(); } } }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color blue { get { return new Color(0, 0, 1); } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity, Deg2Rad = (float)System.Math.PI / 180, Rad2Deg = 1 / Deg2Rad;
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		internal static float Cos(float f) { return (float)System.Math.Cos(f); }
		internal static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// Here max is never returned. Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values, whereas Unity reports the device's screen.
		/// </summary>
		public static int width = 800, height = 1280;
		public static float dpi = 160;
	}

	public enum KeyCode { Escape = 27 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum SystemLanguage { English, French, German, Unknown }
	public class SerializeField : System.Attribute { }
	public class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string persistentDataPath = ".";
		public static void LoadLevel(int level) { Engine.pendingLevel = level; }
		public static void Quit() { Engine.Log("quit"); Engine.QuitCalled = true; }
		public static void OpenURL(string url) { Engine.Log("open URL " + url); }
		// From the current UI culture's language.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				SystemLanguage l;
				return System.Enum.TryParse(c.IsNeutralCulture || c.Parent == CultureInfo.InvariantCulture ? c.EnglishName : c.Parent.EnglishName, out l) ? l : SystemLanguage.Unknown;
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs;
		static string file;
		static Dictionary<string, int> Prefs()
		{
			if (file != Application.persistentDataPath + "/prefs.txt")
			{
				file = Application.persistentDataPath + "/prefs.txt";
				prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return prefs;
		}
		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
		public static int GetInt(string key) { int v; return Prefs().TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Prefs()[key] = value; }
		/// <summary>
		/// Values reach prefs.txt only through Save. Unity also writes them when the application
		/// quits.
		/// </summary>
		public static void Save() { File.WriteAllLines(file, Prefs().Select(p => p.Key + "=" + p.Value)); }
	}

	// What the host sets for one frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		// The player feeds touches, never the mouse.
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public int fingerId;
		public Vector2 position;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		/// <summary>
		/// The screen point is ignored, and the ray always runs along the camera's forward axis.
		/// Unity casts it through the given point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = transform.position, direction = transform.forward }; }
	}

	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Vector3 point; }

	// No colliders are modelled, so a ray never hits.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Engine.FrameTime; }

		// One fixed step; a body held by a joint stays where it is.
		internal void Move()
		{
			if (isKinematic || hingeJoint != null) return;
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * Engine.FrameTime;
			// Bodies pass through one another, and contacts arise only from Engine.Contact.
			transform.position += velocity * Engine.FrameTime;
			transform.eulerAngles += angularVelocity * (Mathf.Rad2Deg * Engine.FrameTime);
		}
	}

	public class Renderer : Component
	{
		Material[] shared;
		public bool receiveShadows, castShadows;
		// Like Unity, the getter hands out a copy of the array: setting one of its elements changes nothing.
		public Material[] materials { get { return (Material[])shared.Clone(); } set { shared = value; } }
		/// <summary>
		/// This hands out the stored first material itself. Unity gives the renderer its own copy
		/// on first access.
		/// </summary>
		public Material material { get { return shared[0]; } set { shared[0] = value; } }
	}

	public class Material : Object
	{
		public Color color;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// This does nothing, whereas Unity sets the shader property.
		/// </summary>
		public void SetFloat(string propertyName, float value) { }
	}

	public class Shader : Object { }
	public class Sprite : Object { }

	public class AnimationState
	{
		public float time, length = 1, speed = 1;
		public AnimationClip clip = new AnimationClip();
	}
	public class AnimationClip : Object { public WrapMode wrapMode; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string clip] { get { if (!states.ContainsKey(clip)) states[clip] = new AnimationState(); return states[clip]; } }
		public AnimationClip GetClip(string clip) { return this[clip].clip; }
		/// <summary>
		/// Play only prints a line. No clip runs, and the state's time does not advance, unlike
		/// Unity.
		/// </summary>
		public void Play() { Engine.Log("animation " + name); }
		public void Play(string clip) { Engine.Log("animation " + clip + " on " + name); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public void Play(string stateName, int layer, float normalizedTime) { Engine.Log("animation " + stateName + " on " + name); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, spread, pan;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since no clip is played. In Unity it turns false when
		/// the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Engine.Log("sound " + name + (pan < 0 ? " left" : pan > 0 ? " right" : "")); }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		bool emitting;
		public bool emit { get { return emitting; } set { if (value && !emitting) Engine.Log("particles " + name + " on"); emitting = value; } }
		public void Emit() { Engine.Log("particles " + name + " at " + transform.position); }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}
	public class MeshCollider : Collider { }
	public class HingeJoint : Component { }
	public class Canvas : Behaviour { }
	public class Collision { public GameObject gameObject; }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET, done before the constructor returns.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(5) };
		public string text = "";
		public byte[] bytes = new byte[0];
		public WWW(string url)
		{
			Engine.Log("web request " + url);
			try
			{
				bytes = client.GetByteArrayAsync(url).Result;
				text = Encoding.UTF8.GetString(bytes);
			}
			catch (System.Exception e) { Engine.Log("web error " + e.GetBaseException().Message); }
		}
	}

	// The host's part of the engine.
	public static class Engine
	{
		public class Routine { public IEnumerator steps; internal int frame; internal float at; }

		public static System.Action<string> Log = System.Console.WriteLine;
		public static System.Action<int> BuildScene;
		public const float FrameTime = 1 / 60f;
		public static bool QuitCalled;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> kept = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static int? pendingLevel;
		static int frame;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static GameObject[] Objects { get { return objects.ToArray(); } }

		// Destroys every object, kept ones too, and sets the clock and input back.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			pendingDestroy.Clear();
			pendingLevel = null;
			QuitCalled = false;
			Time.time = 0;
			Input.keysDown.Clear();
		}

		public static void LoadLevel(int level)
		{
			foreach (GameObject g in objects.ToList())
				if (!kept.Contains(Root(g))) Kill(g);
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			BuildScene(level);
			Log("level " + level + " loaded");
			foreach (GameObject g in objects.ToList())
				if (g.transform.parent == null) Wake(g);
		}

		// Takes a host-built object out of the scene, to serve as a prefab.
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform t in g.transform.children) Prefab(t.gameObject);
			return g;
		}

		// Tells both objects that they touched: a trigger when b's collider is one, else a collision.
		public static void Contact(GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (cb.isTrigger)
			{
				Send(b, "OnTriggerEnter", ca);
				Send(a, "OnTriggerEnter", cb);
			}
			else
			{
				Send(b, "OnCollisionEnter", new Collision { gameObject = a });
				Send(a, "OnCollisionEnter", new Collision { gameObject = b });
			}
		}

		// One fixed frame: Start where due, FixedUpdate, physics, Update, coroutines, then the frame's end.
		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Time.timeSinceLevelLoad += FrameTime;
			List<MonoBehaviour> live = Live().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (Alive(b)) Call(b, "FixedUpdate");
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.Move();
			foreach (MonoBehaviour b in live)
				if (Alive(b)) Call(b, "Update");
			foreach (MonoBehaviour b in live)
				foreach (Routine r in b.routines.ToList())
					if (b.routines.Contains(r) && frame >= r.frame && Time.time >= r.at - 0.0001f) Advance(b, r);
			foreach (Object o in pendingDestroy.ToList()) Kill(o);
			pendingDestroy.Clear();
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			if (pendingLevel != null)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		internal static List<Component> Live() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList(); }
		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }

		internal static void Advance(MonoBehaviour b, Routine r)
		{
			b.routines.Remove(r);
			bool more;
			try { more = r.steps.MoveNext(); }
			catch (System.Exception e) { Log("error " + e); more = false; }
			if (!more || b.destroyed) return;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frame + 1;
			r.at = wait == null ? 0 : Time.time + wait.seconds;
			b.routines.Add(r);
		}

		// Calls a script's method by name, private or not; an exception is printed, as Unity logs it.
		public static object Call(object target, string method, params object[] args)
		{
			string key = target.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Log("error " + e.InnerException); return null; }
		}

		static void Send(GameObject g, string method, object arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (Alive(b)) Call(b, method, arg);
		}

		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awake) { b.awake = true; Call(b, "Awake"); }
			foreach (Transform t in g.transform.children.ToList()) Wake(t.gameObject);
		}

		internal static void StopRoutines(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.routines.Clear();
			foreach (Transform t in g.transform.children) StopRoutines(t.gameObject);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform t in g.transform.children.ToList()) Kill(t.gameObject);
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Call(b, "OnDestroy");
				foreach (Component c in g.components) c.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
				kept.Remove(g);
			}
			else ((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
		}

		// Copies a whole hierarchy; references into it point at the copy, and its materials are copied too.
		internal static GameObject Copy(GameObject original, Vector3? position)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			CloneTree(original, map);
			foreach (object o in map.Values.ToList()) Remap(o, map);
			GameObject copy = (GameObject)map[original];
			copy.transform.parentTransform = null;
			if (position != null) copy.transform.position = position.Value;
			foreach (GameObject g in map.Values.OfType<GameObject>())
			{
				objects.Add(g);
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
				{
					b.awake = b.started = false;
					b.routines = new List<Routine>();
				}
			}
			Wake(copy);
			return copy;
		}

		static void CloneTree(GameObject g, Dictionary<object, object> map)
		{
			map[g] = g.Clone();
			foreach (Component c in g.components) map[c] = c.Clone();
			foreach (Transform t in g.transform.children) CloneTree(t.gameObject, map);
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			for (System.Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					IList list = v as IList;
					if (list != null)
					{
						IList copy = v is System.Array ? (IList)((System.Array)v).Clone() : (IList)System.Activator.CreateInstance(v.GetType());
						for (int i = 0; i < list.Count; i++)
							if (v is System.Array) copy[i] = Mapped(list[i], map); else copy.Add(Mapped(list[i], map));
						f.SetValue(o, copy);
					}
					else if (v is Object)
						f.SetValue(o, Mapped(v, map));
				}
		}

		static object Mapped(object v, Dictionary<object, object> map)
		{
			if (v is Material && !map.ContainsKey(v)) map[v] = ((Material)v).Clone();
			object n;
			return v != null && map.TryGetValue(v, out n) ? n : v;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}
	public class Button : Behaviour { public bool interactable = true; }
	public class Slider : Behaviour { public float value; }
	public class Toggle : Behaviour { public bool isOn; }
	public class Image : Behaviour { public Sprite sprite; }
}

// An ads service: plain stand-in. Show says on the output that an ad was shown.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions
	{
		public bool pause;
		public System.Action<ShowResult> resultCallback;
	}
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache;
		public static void Initialize(string appId, bool testMode) { isInitialized = true; Engine.Log("ads initialized " + appId); }
		/// <summary>
		/// The callback comes at once and always with Finished. The real service answers after the
		/// ad, possibly with Skipped or Failed.
		/// </summary>
		public static void Show(string zoneId, ShowOptions options) { Engine.Log("ad shown"); options.resultCallback(ShowResult.Finished); }
	}
}
