// A plain stand-in for the Unity engine: only the members that src/, the start in example/ and the
// tests call. It draws, plays and simulates nothing; the start builds the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static void Destroy (Object obj)
		{
			// Unity's Destroy takes effect only at the end of the frame. Here the object is marked
			// and removed at once, so it tests false and Find misses it right after the call.
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go != null) {
				GameObject.all.Remove (go);
				foreach (Transform child in go.transform.children)
					Destroy (child.gameObject);
			}
		}

		public static void DestroyImmediate (Object obj)
		{
			Destroy (obj);
		}

		// The active objects and their components, in the order they were made.
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return GameObject.all.Where (go => go.activeInHierarchy).SelectMany (go => go.components.Prepend<Object> (go)).OfType<T> ().ToArray ();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		/// <summary>
		/// Any string can be set as a tag here, whereas Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			if (!activeInHierarchy)
				return null;
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Calls the method, private or public, on each behaviour of the object that has it.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new[] { value });
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only. "A/B" is B under A; a leading "/" makes A a root object.
		public static GameObject Find (string name)
		{
			string[] names = name.TrimStart ('/').Split ('/');
			foreach (GameObject go in all) {
				if (go.name != names[0] || (name.StartsWith ("/") && go.transform.parent != null))
					continue;
				Transform found = go.transform;
				for (int i = 1; i < names.Length && found != null; i++)
					found = found.children.Find (child => child.gameObject.name == names[i]);
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return all.Where (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		/// <summary>
		/// This position is a plain field, so moving a parent leaves its children where they are.
		/// In Unity, a child's world position follows its parent.
		/// </summary>
		public Vector3 position;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		/// <summary>
		/// Velocity is only stored here and nothing ever moves the body, whereas Unity's physics
		/// integrates it each step.
		/// </summary>
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		/// <summary>
		/// These bounds are a writable field here, while Unity's Collider.bounds is read-only and
		/// comes from the collider's shape.
		/// </summary>
		public Bounds bounds;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset (string propertyName)
		{
			Vector2 offset;
			offsets.TryGetValue (propertyName, out offset);
			return offset;
		}
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public class GUISkin : Object
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		internal N.Quaternion value;

		public static Quaternion identity { get { return new Quaternion { value = N.Quaternion.Identity }; } }

		// Degrees, applied about Z, then X, then Y, as CreateFromYawPitchRoll does.
		public static Quaternion Euler (float x, float y, float z)
		{
			float radians = (float)Math.PI / 180;
			return new Quaternion { value = N.Quaternion.CreateFromYawPitchRoll (y * radians, x * radians, z * radians) };
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}
	}

	// Unity's matrices act on column vectors and System.Numerics' on row vectors, so the order of a
	// product is swapped: A * B here, which applies B first, is B * A there.
	public struct Matrix4x4
	{
		N.Matrix4x4 value;

		public static Matrix4x4 identity { get { return new Matrix4x4 { value = N.Matrix4x4.Identity }; } }

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { value = N.Matrix4x4.CreateScale (s.x, s.y, s.z) * N.Matrix4x4.CreateFromQuaternion (q.value) * N.Matrix4x4.CreateTranslation (pos.x, pos.y, pos.z) };
		}

		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) { return new Matrix4x4 { value = b.value * a.value }; }

		public Vector3 MultiplyPoint3x4 (Vector3 point)
		{
			N.Vector3 result = N.Vector3.Transform (new N.Vector3 (point.x, point.y, point.z), value);
			return new Vector3 (result.X, result.Y, result.Z);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains (Vector3 point)
		{
			return Math.Abs (point.x - center.x) <= size.x / 2 && Math.Abs (point.y - center.y) <= size.y / 2 && Math.Abs (point.z - center.z) <= size.z / 2;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }

		public override string ToString ()
		{
			return string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static void SetString (string key, string value) { prefs[key] = value; }

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public static class Application
	{
		// Handed in by the start: the scene list of the build settings and how a scene is built.
		public static string[] levels;
		public static Action<string> sceneBuilder;
		public static bool quit;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return levels[loadedLevel]; } }
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel (string name)
		{
			int index = Array.IndexOf (levels, name);
			if (index >= 0)
				LoadLevel (index);
			else
				Console.WriteLine ("Level '" + name + "' is not in the scene list");
		}

		/// <summary>
		/// This load is synchronous: old objects are gone and the new scene has had Awake and Start
		/// before the call returns. Unity's LoadLevel completes in the next frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			foreach (GameObject go in GameObject.all.ToArray ())
				Object.Destroy (go);
			loadedLevel = index;
			sceneBuilder (levels[index]);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Time.time is writable here and advanced only by the frame loop, whereas Unity's is
		/// read-only.
		/// </summary>
		public static float time;
		// A frame is a sixtieth of a second of game time, scaled by timeScale.
		public static float deltaTime { get { return timeScale / 60; } }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Resources
	{
		/// <summary>
		/// This does nothing and returns nothing, whereas Unity returns an AsyncOperation that
		/// unloads assets nothing refers to.
		/// </summary>
		public static void UnloadUnusedAssets ()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerDown }

	public class BaseEventData
	{
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent
		{
			Action<BaseEventData> listeners;

			public void AddListener (Action<BaseEventData> call)
			{
				listeners += call;
			}

			public void Invoke (BaseEventData eventData)
			{
				if (listeners != null)
					listeners (eventData);
			}
		}

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent ();
		}

		public List<Entry> delegates = new List<Entry> ();

		public void OnPointerDown (BaseEventData eventData)
		{
			foreach (Entry entry in delegates)
				if (entry.eventID == EventTriggerType.PointerDown)
					entry.callback.Invoke (eventData);
		}
	}
}
