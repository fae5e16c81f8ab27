// Stand-in for the Unity engine: only what the game's scripts call, and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original) {
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, from.transform.position, from.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			// Components are copied with MemberwiseClone, so reference fields still point at the
			// original's objects, whereas Unity's Instantiate remaps references inside the copied
			// object to the copy.
			GameObject copy = (GameObject)from.MemberwiseClone();
			copy.components = new List<Component>();
			foreach (Component component in from.components) {
				Component made = (Component)component.MemberwiseClone();
				made.gameObject = copy;
				copy.components.Add(made);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.scene.Add(copy);
			if (original is GameObject) return copy;
			return copy.components[from.components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Only a GameObject is removed here, at the frame's end; a component passed in is ignored,
		/// whereas Unity's Destroy removes components too.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject) Engine.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T) return (T)component;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.scene)
				if (g.tag == tag) found.Add(g);
			return found.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// The routine first advances in a later coroutine pass of Engine.Frame, unlike Unity,
		/// which runs it up to its first yield during this call.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.coroutines.Add(new Coroutine { owner = this, routine = routine, resume = Time.time });
		}
	}

	class Coroutine {
		public MonoBehaviour owner;
		public IEnumerator routine;
		public float resume;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Adds the offset in world space, unlike Unity, whose Translate(Vector3) moves along the
		/// object's local axes by default.
		/// </summary>
		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		public Vector3 TransformDirection(Vector3 direction) {
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 turn = Cross(axis, direction) * 2;
			return direction + turn * rotation.w + Cross(axis, turn);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity = velocity + force;
		}

		/// <summary>
		/// Sleeping here means velocity exactly zero, whereas Unity puts a body to sleep once its
		/// motion stays under a threshold.
		/// </summary>
		public bool IsSleeping() {
			return velocity.x == 0 && velocity.y == 0 && velocity.z == 0;
		}
	}

	public enum ForceMode { VelocityChange }

	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public bool Intersects(Bounds other) {
			return Math.Abs(center.x - other.center.x) * 2 <= size.x + other.size.x
				&& Math.Abs(center.y - other.center.y) * 2 <= size.y + other.size.y
				&& Math.Abs(center.z - other.center.z) * 2 <= size.z + other.size.z;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class AudioSource : Component {
		public static List<string> played = new List<string>();
		public AudioClip clip;

		public void Play() {
			played.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			played.Add(clip.name);
		}
	}

	public class AudioClip : Object {}

	public class Texture : Object {
		public int width, height;
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0), down = new Vector3(0, -1, 0), forward = new Vector3(0, 0, 1), back = new Vector3(0, 0, -1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
	}

	public static class GUI {
		public static List<string> drawn = new List<string>();
		public static Color contentColor;

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add(image.name);
		}

		public static bool Button(Rect position, Texture image) {
			return Button(position, image.name);
		}

		public static bool Button(Rect position, string text) {
			drawn.Add(text);
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && mouse.x >= position.x && mouse.x < position.x + position.width && mouse.y >= position.y && mouse.y < position.y + position.height;
		}

		public static void Label(Rect position, string text) {
			drawn.Add(text);
		}

		/// <summary>
		/// Returns the value it was given, so the bar never moves, unlike Unity's scrollbar, which
		/// returns the dragged value.
		/// </summary>
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) {
			drawn.Add("bar " + size + " of " + rightValue);
			return value;
		}
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Application {
		public static int loadedLevel;
		public static bool hasQuit;
		public static string openedURL;

		public static void LoadLevel(int index) {
			Engine.requested = index;
		}

		public static void Quit() {
			hasQuit = true;
		}

		public static void OpenURL(string url) {
			openedURL = url;
		}
	}

	public static class Input {
		public static bool button;
		public static Vector3 mousePosition;
		internal static bool wasDown;

		/// <summary>
		/// These three methods ignore the button argument, so every mouse button reads as one,
		/// unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return Input.button && !wasDown;
		}

		public static bool GetMouseButton(int button) {
			return Input.button;
		}

		public static bool GetMouseButtonUp(int button) {
			return !Input.button && wasDown;
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 s here, whereas Unity's deltaTime follows real frame
		/// time.
		/// </summary>
		public static float deltaTime = 0.02f, time;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static GameObject over;
		public static Action<int> buildScene;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int requested = -1;
		static GameObject wasOver;
		static HashSet<Component> started = new HashSet<Component>();

		public static void Load(int level) {
			scene.Clear();
			over = wasOver = null;
			Application.loadedLevel = level;
			buildScene(level);
		}

		public static void Frame() {
			List<Component> now = new List<Component>();
			foreach (GameObject g in scene) now.AddRange(g.components);
			foreach (Component c in now)
				if (started.Add(c)) Send(c, "Start");
			if (over != wasOver) {
				if (wasOver != null) foreach (Component c in wasOver.components) Send(c, "OnMouseExit");
				if (over != null) foreach (Component c in over.components) Send(c, "OnMouseEnter");
				wasOver = over;
			}
			if (over != null && Input.GetMouseButtonDown(0)) foreach (Component c in over.components) Send(c, "OnMouseDown");
			foreach (Component c in now) Send(c, "Update");

			foreach (Coroutine c in coroutines.ToArray()) {
				if (Time.time < c.resume) continue;
				if (!scene.Contains(c.owner.gameObject) || !c.routine.MoveNext()) {
					coroutines.Remove(c);
					continue;
				}
				WaitForSeconds wait = c.routine.Current as WaitForSeconds;
				if (wait != null) c.resume = Time.time + wait.seconds;
			}

			foreach (GameObject g in scene) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body == null || body.IsSleeping()) continue;
				body.velocity = body.velocity + Vector3.down * 9.81f * Time.deltaTime;
				g.transform.position = g.transform.position + body.velocity * Time.deltaTime;
			}

			GUI.drawn.Clear();
			foreach (Component c in now) Send(c, "OnGUI");

			foreach (GameObject g in doomed) scene.Remove(g);
			doomed.Clear();
			Input.wasDown = Input.button;
			Time.time += Time.deltaTime;
			if (requested >= 0) Load(requested);
			requested = -1;
		}

		static void Send(Component c, string message) {
			MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(c, null);
		}
	}
}
