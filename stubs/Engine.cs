// Plain stand-in for the engine's own part: the scene, the frame loop in fixed frames of 0.02 s,
// sphere contacts, coroutines, Invokes and messages. The host builds a scene in code and runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME = 0.02f;
		// Spheres this far apart still touch, so a body resting on a surface stays in contact.
		private const float CONTACT = 0.05f;
		private const float EPSILON = 1e-4f;

		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public float wake; public int frame; }
		internal class Call { public MonoBehaviour owner; public string name; public float due, repeat; }

		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Call> calls = new List<Call> ();
		private static HashSet<(SphereCollider, SphereCollider, bool)> contacts = new HashSet<(SphereCollider, SphereCollider, bool)> ();
		private static int frame;

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FRAME); i > 0; i--)
				Step ();
		}

		// Empties the scene, kept objects too, and sets the clock, the screen and the saved data back.
		public static void Clear ()
		{
			foreach (GameObject go in scene.ToArray ())
				Remove (go);
			contacts.Clear ();
			PlayerPrefs.ints.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			Input.touchCount = 0;
		}

		private static void Step ()
		{
			// Start before the clock moves, so what a scene starts at 0 falls due on time.
			foreach (MonoBehaviour b in Running ())
				if (!b.started) {
					b.started = true;
					Send (b, "Start", null);
				}
			frame++;
			Time.deltaTime = FRAME * Time.timeScale;
			Time.time += Time.deltaTime;
			Each ("FixedUpdate");
			Move ();
			Contacts ();
			Each ("Update");
			foreach (Routine r in routines.ToArray ())
				if (routines.Contains (r) && r.frame < frame && Time.time >= r.wake - EPSILON)
					Resume (r);
			foreach (Call c in calls.ToArray ()) {
				if (!calls.Contains (c) || Time.time < c.due - EPSILON)
					continue;
				// Rescheduled before the call, so a CancelInvoke from inside it holds.
				if (c.repeat > 0)
					c.due += c.repeat;
				else
					calls.Remove (c);
				Send (c.owner, c.name, null);
			}
			Each ("LateUpdate");
		}

		private static List<MonoBehaviour> Running ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in scene)
				if (go.active)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b && b.enabled)
							list.Add (b);
			return list;
		}

		private static void Each (string message)
		{
			foreach (MonoBehaviour b in Running ())
				if (b != null && b.enabled && b.gameObject.active)
					Send (b, message, null);
		}

		// Handlers, coroutines and Invokes are found by name, private ones too.
		internal static object Send (MonoBehaviour b, string method, object arg)
		{
			int count = arg == null ? 0 : 1;
			for (Type t = b.GetType (); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters ().Length == count)
						return m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new [] { arg }, null);
			return null;
		}

		// Runs at once up to the first yield.
		internal static void StartRoutine (MonoBehaviour owner, string name, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add (r);
			Resume (r);
		}

		private static void Resume (Routine r)
		{
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = Time.time + (wait != null ? wait.seconds : 0);
			r.frame = frame;
		}

		// OnDisable, then the object, its children, coroutines and Invokes are gone.
		internal static void Remove (GameObject go)
		{
			if (go.destroyed)
				return;
			go.SendMessage ("OnDisable");
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			scene.Remove (go);
			routines.RemoveAll (r => ReferenceEquals (r.owner.gameObject, go));
			calls.RemoveAll (c => ReferenceEquals (c.owner.gameObject, go));
			foreach (Transform child in go.transform.children.ToArray ())
				Remove (child.gameObject);
			go.transform.parent = null;
		}

		// Bodies that aren't kinematic move, mass 1.
		private static void Move ()
		{
			foreach (GameObject go in scene) {
				Rigidbody body = go.GetComponent<Rigidbody> ();
				if (!go.active || body == null || body.isKinematic)
					continue;
				ConstantForce f = go.GetComponent<ConstantForce> ();
				if (f != null && f.enabled)
					body.velocity += f.force * Time.deltaTime;
				go.transform.position += body.velocity * Time.deltaTime;
			}
		}

		internal static float Radius (SphereCollider s)
		{
			return s.radius * Math.Abs (s.transform.localScale.x);
		}

		// Each body against the enabled spheres of every other object, its own children aside.
		private static void Contacts ()
		{
			HashSet<(SphereCollider, SphereCollider, bool)> touching = new HashSet<(SphereCollider, SphereCollider, bool)> ();
			List<GameObject> done = new List<GameObject> ();
			foreach (GameObject a in scene.ToArray ()) {
				Rigidbody body = a.GetComponent<Rigidbody> ();
				SphereCollider sa = a.GetComponent<SphereCollider> ();
				if (a == null || !a.active || body == null || sa == null || !sa.enabled)
					continue;
				done.Add (a);
				foreach (GameObject b in scene.ToArray ()) {
					SphereCollider sb = b.GetComponent<SphereCollider> ();
					if (a == null || b == null || !b.active || sb == null || !sb.enabled || done.Contains (b) || b.transform.parent == a.transform)
						continue;
					Vector3 apart = a.transform.position - b.transform.position;
					float gap = apart.magnitude - Radius (sa) - Radius (sb);
					if (gap > CONTACT)
						continue;
					bool trigger = sa.isTrigger || sb.isTrigger;
					// Pushed back out, losing the speed that pointed in: no rotation, friction or bounce.
					if (!trigger && !body.isKinematic && gap < 0) {
						Vector3 n = apart.normalized;
						a.transform.position -= n * gap;
						float into = Vector3.Dot (body.velocity, n);
						if (into < 0)
							body.velocity -= n * into;
					}
					touching.Add ((sa, sb, trigger));
					if (contacts.Add ((sa, sb, trigger)))
						Touch (sa, sb, trigger, "Enter");
				}
			}
			foreach ((SphereCollider, SphereCollider, bool) pair in contacts.ToArray ())
				if (!touching.Contains (pair)) {
					contacts.Remove (pair);
					Touch (pair.Item1, pair.Item2, pair.Item3, "Exit");
				}
		}

		// Triggers tell the scripts of both objects the other's Collider, solids a Collision of it.
		private static void Touch (SphereCollider a, SphereCollider b, bool trigger, string phase)
		{
			foreach ((Collider self, Collider other) in new [] { (a, b), (b, a) })
				if (self.gameObject != null)
					self.gameObject.SendMessage ((trigger ? "OnTrigger" : "OnCollision") + phase,
						trigger ? other : new Collision { gameObject = other.gameObject });
		}
	}
}
