// Plain stand-in for the Unity engine, which can't run here: only the members the game calls.
// The engine's own part, the frame loop, physics and contacts, is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 a = axis.normalized * (float)Math.Sin (half);
			return new Quaternion (a.x, a.y, a.z, (float)Math.Cos (half));
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 from = fromDirection.normalized, to = toDirection.normalized;
			float w = 1 + Vector3.Dot (from, to);
			if (w < 1e-5f) // opposite directions: half a turn about z, the axis of the 2D game
				return new Quaternion (0, 0, 1, 0);
			Vector3 c = Vector3.Cross (from, to);
			float m = (float)Math.Sqrt (c.x * c.x + c.y * c.y + c.z * c.z + w * w);
			return new Quaternion (c.x / m, c.y / m, c.z / m, w / m);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		// Nothing is drawn: there is no editor view.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>The touch screen: the host sets how many fingers touch it.</summary>
	public static class Input
	{
		public static int touchCount;
	}

	public enum ForceMode { Acceleration, Impulse }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which copies the original with its components and children, this makes
			// an empty object with only a Transform, named after the original.
			GameObject clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Removes the object at once and takes only GameObjects, so passing a component fails the
		/// cast; Unity delays destruction to the end of the frame and can destroy a single
		/// component.
		/// </summary>
		public static void Destroy (Object obj) { Engine.Remove ((GameObject)obj); }

		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keep = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }

		/// <summary>
		/// Sends no OnEnable or OnDisable, and children aren't deactivated with their parent,
		/// unlike Unity, where an inactive parent stops its whole hierarchy.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		// Awake runs as the component is added.
		public T AddComponent<T> () where T : Component, new()
		{
			// Unlike Unity, no OnEnable follows Awake here.
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour b)
				Engine.Send (b, "Awake", null);
			return c;
		}

		public static GameObject Find (string name)
		{
			return Engine.scene.Find (go => go.active && go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that isn't defined gives no objects here, where Unity throws.
			return Engine.scene.FindAll (go => go.active && go.tag == tag).ToArray ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			// A message with no receiver is dropped silently; Unity's default for SendMessage logs
			// an error then.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b)
					Engine.Send (b, methodName, value);
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options)
		{
			BroadcastMessage (methodName, null, options);
		}

		public void BroadcastMessage (string methodName, object parameter, SendMessageOptions options)
		{
			SendMessage (methodName, parameter);
			foreach (Transform child in transform.children.ToArray ())
				if (child.gameObject.active)
					child.gameObject.BroadcastMessage (methodName, parameter, options);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public void BroadcastMessage (string methodName, SendMessageOptions options)
		{
			gameObject.BroadcastMessage (methodName, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (string methodName)
		{
			Engine.StartRoutine (this, methodName, (IEnumerator)Engine.Send (this, methodName, null));
		}

		public void StartCoroutine (IEnumerator routine) { Engine.StartRoutine (this, null, routine); }

		public void StopCoroutine (string methodName)
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.calls.Add (new Engine.Call { owner = this, name = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Engine.calls.RemoveAll (c => c.owner == this && c.name == methodName);
		}
	}

	public class Transform : Component
	{
		private Vector3 worldPosition;
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// Children move with their parent.
		public Vector3 position {
			get { return worldPosition; }
			// Children only shift by the same offset; unlike Unity, a parent's rotation and scale
			// neither turn nor rescale them, and localScale is the object's whole scale.
			set {
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children)
					child.position += delta;
			}
		}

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

		public Transform Find (string n) { return children.Find (child => child.gameObject.name == n); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;

		// Mass 1. A kinematic body takes no forces.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
				velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// Finds the nearest enabled sphere, triggers too, on the layers of the mask that the ray
		// enters within maxDistance.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (GameObject go in Engine.scene) {
				SphereCollider s = go.GetComponent<SphereCollider> ();
				if (!go.active || s == null || !s.enabled || (layerMask & (1 << go.layer)) == 0)
					continue;
				Vector3 oc = origin - go.transform.position;
				float r = Engine.Radius (s), b = Vector3.Dot (oc, d);
				float disc = b * b - (Vector3.Dot (oc, oc) - r * r);
				float t = disc < 0 ? -1 : -b - (float)Math.Sqrt (disc);
				if (t >= 0 && t <= nearest) {
					nearest = t;
					hitInfo.transform = go.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, int> integers = new Dictionary<string, int> ();

		public int GetInteger (string name) { return integers.GetValueOrDefault (name); }
		public void SetInteger (string name, int value) { integers [name] = value; }
	}

	public class TrailRenderer : Component
	{
		public float time = 5;
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// There is no speaker here: the clip is taken and not heard.
		public void PlayOneShot (AudioClip clip) { }
	}

	public static class Resources
	{
		// The art is missing: each asset is a blank placeholder named by its path.
		public static Object Load (string path) { return new Object { name = path }; }
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) { return ints.GetValueOrDefault (key, defaultValue); }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		private static Scene active;

		public static Scene GetActiveScene () { return active; }

		// Every object not kept with DontDestroyOnLoad goes; the host then builds the level.
		public static void LoadScene (string sceneName)
		{
			// The old objects go at once here; Unity completes a LoadScene on the next frame, so
			// they remain until then.
			active.name = sceneName;
			foreach (GameObject go in Engine.scene.ToArray ())
				if (!go.keep && go.transform.parent == null)
					Engine.Remove (go);
		}
	}
}

// Game services: nothing in them is called.
namespace UnityEngine.SocialPlatforms { }
