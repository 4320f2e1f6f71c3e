// Stand-in for the UnityEngine runtime: a plain object model with no renderer and no physics
// simulation, holding only what the game's scripts call. Player (at the end) plays the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		static Object Alive(Object o) { return o ? o : null; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction happens at once here, removing the object or component immediately, whereas
		/// Unity delays it until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go is object) {
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.parent = null;
				Player.objects.Remove(go);
			} else if (component is object) {
				component.gameObject.components.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The original is cast to GameObject, so passing a component throws here; Unity also
			// clones components.
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject from, Transform parent)
		{
			GameObject to = new GameObject(from.name) { tag = from.tag };
			to.SetActive(from.activeSelf);
			to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components.Where(c => !(c is Transform))) {
				// This is a shallow copy, so a field that points into the source hierarchy still
				// points there. Unity instead remaps such references to the clone.
				Component clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
				to.Add(clone);
			}
			foreach (Transform child in from.transform.children) Copy(child.gameObject, to.transform);
			return to;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = Add(new Transform());
			Player.objects.Add(this);
		}

		internal bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) { return Player.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new() { return Add(new T()); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			if (!activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>Calls the one-argument method of that name, public or not, on each script.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo method = b.GetType().GetMethods(Player.Any).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 1);
				if (method != null) method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here sends no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Player.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }

		public void StartCoroutine(IEnumerator routine)
		{
			// The value a coroutine yields is never read, so every yield waits exactly one frame,
			// unlike Unity, where objects such as WaitForSeconds set the wait.
			if (routine.MoveNext()) Player.routines.Add(Tuple.Create(this, routine));
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform is object) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value is object) value.children.Add(this);
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			// Parent scale is ignored here, whereas Unity applies the parent's scale to child
			// positions.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp(t, 0, 1); return a + (b - a) * t; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		/// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Mathf.Deg2Rad / 2, s = Math.Sin(half);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(half));
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		/// <summary>Angles in 0..360 that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1));
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians)
		{
			float d = (float)Math.Round(radians * Mathf.Rad2Deg, 4) % 360;
			return d < 0 ? d + 360 : d;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-38f); }
		/// <summary>
		/// For negative t the remainder is negative, so results can leave the range 0..length,
		/// unlike Unity's PingPong.
		/// </summary>
		public static float PingPong(float t, float length) { float m = t % (2 * length); return length - Math.Abs(m - length); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Player.platform; } }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Player.pending = index; }
		/// <summary>
		/// Quit and OpenURL only log here; Unity closes the player or opens the URL.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		/// <summary>
		/// Save does nothing and prefs live only in memory, while Unity writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		/// <summary>The asset at Resources/path (any extension) beside the program, or null.</summary>
		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path));
			if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length == 0) return null;
			// A matching file yields an empty new instance of the type, with only its name set;
			// Unity loads the asset's content.
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = Path.GetFileName(path);
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Player.mousePosition; } }
		/// <summary>
		/// Buttons other than 0 always read false here.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Player.mouseDown; }
	}

	/// <summary>Orthographic: one world unit a pixel, looking along the camera's forward.</summary>
	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
		}
	}

	public struct Ray
	{
		internal Vector3 origin, direction;
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		/// <summary>The nearest collider whose box (its object's position and scale) the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (Collider c in Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>()) {
				float near = 0, far = float.PositiveInfinity;
				// Boxes use position and scale only, so they do not turn with the object, unlike
				// Unity's collider shapes.
				Vector3 centre = c.transform.position, size = c.transform.localScale;
				for (int i = 0; i < 3; i++) {
					float lo = centre[i] - Math.Abs(size[i]) / 2, hi = centre[i] + Math.Abs(size[i]) / 2;
					if (direction[i] == 0) {
						if (origin[i] < lo || origin[i] > hi) far = -1;
						continue;
					}
					float t1 = (lo - origin[i]) / direction[i], t2 = (hi - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (c.enabled && near > 0 && near <= far && near <= nearest) {
					nearest = near;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class Collider : Behaviour { }

	public class WheelCollider : Collider
	{
		/// <summary>
		/// No simulation drives these: rpm keeps whatever was last written, while Unity's read-only
		/// rpm comes from the wheel.
		/// </summary>
		public float steerAngle, motorTorque, rpm;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 centerOfMass;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public enum AudioRolloffMode { Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		public AudioRolloffMode rolloffMode;
		/// <summary>
		/// These only log and play no sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Debug.Log(gameObject.name + " PlayOneShot " + (clip ? clip.name : "null")); }
		public void Play() { Debug.Log(gameObject.name + " Play " + (clip ? clip.name : "null")); }
		public void Stop() { Debug.Log(gameObject.name + " Stop"); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Light : Behaviour { }
	public class HideInInspector : Attribute { }
	public class AndroidJavaObject { }
	public class AndroidJavaClass { }

	public static class Debug
	{
		/// <summary>
		/// Messages go to Player.Log here, not to a console.
		/// </summary>
		public static void Log(object message) { Player.Log.Add(message + ""); }
	}

	/// <summary>
	/// The host's part, for the example and the tests: builds each scene that LoadLevel asks for,
	/// steps frames, and holds the platform, the mouse and what the scripts logged.
	/// </summary>
	public static class Player
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static readonly List<Tuple<MonoBehaviour, IEnumerator>> routines = new List<Tuple<MonoBehaviour, IEnumerator>>();
		internal static int pending = -1;

		/// <summary>Builds scene n's objects; called at the end of the frame in which LoadLevel(n) was asked.</summary>
		public static Action<int> Scenes;
		public static RuntimePlatform platform;
		public static Vector3 mousePosition;
		/// <summary>Mouse button 0 went down this frame; cleared when the frame ends.</summary>
		public static bool mouseDown;
		public static readonly List<string> Log = new List<string>();

		/// <summary>One frame of the given length: Start, Update, LateUpdate, due Invokes, coroutines, then a pending load.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> fresh;
			// Only enabled scripts on active objects get Awake here, whereas Unity calls Awake on
			// disabled scripts too. No FixedUpdate, OnEnable or collision messages are ever sent.
			while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0) {
				fresh.ForEach(b => b.started = true);
				fresh.ForEach(b => Call(b, "Awake"));
				fresh.ForEach(b => Call(b, "Start"));
			}
			Live().ForEach(b => Call(b, "Update"));
			Live().ForEach(b => Call(b, "LateUpdate"));
			foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToList()) {
				invokes.Remove(due);
				if (due.Item1) due.Item1.GetType().GetMethod(due.Item2, Any, null, Type.EmptyTypes, null).Invoke(due.Item1, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			foreach (var routine in routines.ToList())
				if (!routine.Item1 || !routine.Item2.MoveNext()) routines.Remove(routine);
			if (pending >= 0) Load(pending);
			mouseDown = false;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, Any, null, Type.EmptyTypes, null);
			if (m != null && b && b.enabled && b.gameObject.activeInHierarchy) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Load(int index)
		{
			pending = -1;
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.root.gameObject.kept) Object.Destroy(g);
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			if (Scenes != null) Scenes(index);
		}

		/// <summary>A new start for a test: no objects, scene 0, time and PlayerPrefs cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			invokes.Clear();
			routines.Clear();
			PlayerPrefs.prefs.Clear();
			Log.Clear();
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			pending = -1;
			Scenes = null;
			platform = RuntimePlatform.LinuxPlayer;
			mousePosition = new Vector3();
			mouseDown = false;
		}
	}
}
