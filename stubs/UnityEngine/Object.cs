// Stand-in of the Unity engine (not Unity itself): objects, components and behaviours, with only
// the members that the game's files call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed or missing Object tests as false and equals null.
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a ? a : null, b ? b : null); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (c is T found && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled))
						return found;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag; Unity would also call OnEnable or OnDisable, which this never does.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			// Awake is not called here, as Unity calls it on adding a MonoBehaviour to an active
			// object; this code calls Awake only in LoadScene.
			T component = new T { name = name, gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}
		public Component GetComponent (string type)
		{
			return components.Find (c => c.GetType ().Name == type);
		}

		// Calls the method, public or not, on every MonoBehaviour of the object.
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no component has is skipped silently, where Unity's default option
			// logs an error.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b) b.Call (methodName, value);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public Component GetComponent (string type) { return gameObject.GetComponent (type); }
	}

	// World and local values are one: the stand-in has no nested transforms, only the hierarchy.
	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Quaternion localRotation
		{
			get { return Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.eulerAngles; }
		}
		public Transform parent
		{
			get { return parentTransform; }
			// The old parent keeps this in its children, unlike Unity, and null throws here, where
			// Unity unparents.
			set { parentTransform = value; value.children.Add (this); }
		}
		public Transform GetChild (int index) { return children [index]; }
		public void Rotate (float xAngle, float yAngle, float zAngle) { eulerAngles += new Vector3 (xAngle, yAngle, zAngle); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the routine to its first yield, then once a frame after Update (Engine.Frame).
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			if (r.Next ()) Engine.routines.Add (r);
		}

		internal void Call (string methodName, object value = null)
		{
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (this, m.GetParameters ().Length == 0 ? null : new [] { value });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent never adds the required component the way Unity
		/// does.
		/// </summary>
		public RequireComponent (Type requiredComponent) { }
	}

	/// <summary>
	/// Not part of Unity's API: the scene list and the frame loop that a host drives. sceneBuilder
	/// builds the scene that Application.LoadLevel asks for, as a scene file would.
	/// </summary>
	public static class Engine
	{
		public static Action<int> sceneBuilder;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;

			public bool Next ()
			{
				if (!body.MoveNext ()) return false;
				WaitForSeconds w = body.Current as WaitForSeconds;
				wait = w == null ? 0 : w.seconds;
				return true;
			}
		}

		internal static void LoadScene (int index)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			sceneBuilder?.Invoke (index);
			foreach (MonoBehaviour b in Behaviours ()) b.Call ("Awake");
		}

		/// <summary>One frame: Start where due, then Update, then coroutines, on scaled time.</summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> all = Behaviours ();
			foreach (MonoBehaviour b in all)
				if (Runs (b) && !b.started)
				{
					b.started = true;
					b.Call ("Start");
				}
			foreach (MonoBehaviour b in all)
				if (Runs (b)) b.Call ("Update");
			foreach (Routine r in routines.ToArray ())
			{
				r.wait -= Time.deltaTime;
				if (!r.owner || r.wait <= 0 && !r.Next ()) routines.Remove (r);
			}
			Input.EndFrame ();
		}

		static bool Runs (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) all.Add (b);
			return all;
		}
	}
}
