// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call, each
// doing its plain work, and the engine's own part in Engine: a host makes objects and components,
// runs frames with Engine.Frame and sends the physics messages with GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool (Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			scene.Add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public bool CompareTag (string t) { return tag == t; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			// This stub calls only OnEnable here and never calls Awake, unlike Unity, which calls
			// Awake and then OnEnable when a component is added to an active object.
			if (activeInHierarchy)
				Engine.Call (c, "OnEnable");
			return c;
		}

		/// <summary>Switches the object; OnEnable or OnDisable reach every object whose state in the hierarchy changed, and coroutines of inactive objects end.</summary>
		public void SetActive (bool value)
		{
			var was = scene.Where (g => g.activeInHierarchy).ToList ();
			activeSelf = value;
			foreach (var g in scene.ToList ())
				if (g.activeInHierarchy != was.Contains (g))
					g.Notify (g.activeInHierarchy ? "OnEnable" : "OnDisable");
			Engine.routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
		}

		internal void Notify (string message)
		{
			foreach (var b in components.OfType<Behaviour> ().Where (b => b.enabled).ToList ())
				Engine.Call (b, message);
		}

		/// <summary>Calls the method on every script of an active object, enabled or not, as physics messages are.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A missing method is passed over silently in this stub, unlike Unity's SendMessage,
			// which by default logs an error when no script has the method.
			if (activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
					Engine.Call (b, methodName, value);
		}

		public static GameObject Find (string name) { return scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public bool CompareTag (string t) { return gameObject.CompareTag (t); }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (gameObject.activeInHierarchy)
					Engine.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }
		public void StartCoroutine (string methodName) { StartCoroutine ((IEnumerator)Engine.Call (this, methodName)); }
		public static void print (object message) { Debug.Log (message); }
	}

	/// <summary>The engine's own part: frames, Start and Update, coroutines and the messages sent by name.</summary>
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float wakeAt; public int frame; }
		internal static List<Routine> routines = new List<Routine> ();
		static int frame;

		/// <summary>One frame: Start once before a script's first Update, then Update, then each coroutine whose wait is over.</summary>
		public static void Frame (float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			frame++;
			var scripts = GameObject.scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in scripts)
				if (!b.started && Live (b)) {
					b.started = true;
					// A Start that returns IEnumerator is not run as a coroutine here, unlike
					// Unity, which runs it as one.
					Call (b, "Start");
				}
			foreach (var b in scripts)
				if (b.started && Live (b))
					Call (b, "Update");
			foreach (var r in routines.ToList ())
				if (routines.Contains (r) && r.frame < frame && Time.time >= r.wakeAt)
					Step (r);
		}

		/// <summary>Runs frames for the given game time.</summary>
		public static void Run (float seconds, float deltaTime = 0.02f)
		{
			for (int i = (int)Math.Round (seconds / deltaTime); i > 0; i--)
				Frame (deltaTime);
		}

		static bool Live (MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy && GameObject.scene.Contains (b.gameObject); }

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator it)
		{
			// Starting a coroutine on an inactive object does nothing here, unlike Unity, which
			// logs an error.
			if (!owner.gameObject.activeInHierarchy) return;
			var r = new Routine { owner = owner, it = it };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (!r.it.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			var wait = r.it.Current as WaitForSeconds;
			r.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		internal static object Call (object target, string method, object arg = null)
		{
			var m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try {
				return m.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 forward = new Vector3 (0, 0, 1);

		/// <summary>World position: the parent's position plus the local one.</summary>
		public Vector3 position
		{
			// World position here is the parent's position plus the local one, with no rotation or
			// scale, unlike Unity, where the parent's rotation and scale apply.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>A new parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set {
				var p = position;
				parentTransform = value;
				position = p;
			}
		}

		public void LookAt (Vector3 point)
		{
			var d = point - position;
			if (d.magnitude > 0)
				forward = d * (1 / d.magnitude);
		}

		public void LookAt (Transform target) { LookAt (target.position); }

		/// <summary>Moves along its own facing: z forward, x to the right, y up.</summary>
		public void Translate (float x, float y, float z)
		{
			position = position + new Vector3 (forward.z, 0, -forward.x) * x + new Vector3 (0, y, 0) + forward * z;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();
		/// <summary>The upper bound is left out.</summary>
		public static int Range (int min, int max) { return rng.Next (min, max); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept only in memory for the run, unlike Unity's PlayerPrefs, which persists
		/// them.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out var v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }

		/// <summary>Ends the scene's objects; the host then makes the objects of the level loaded.</summary>
		public static void LoadLevel (int index)
		{
			foreach (var g in GameObject.scene.Where (g => g.activeInHierarchy).ToList ())
				g.Notify ("OnDisable");
			GameObject.scene.Clear ();
			Engine.routines.Clear ();
			loadedLevel = index;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum WrapMode { Once, Loop }

	public class AnimationClip : Object { public string name; }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public AnimationClip clip;
	}

	/// <summary>States are made on first use by name; a clip plays until another is played.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this [string name]
		{
			get {
				// An unknown name makes a new state here, unlike Unity, where the indexer gives
				// null.
				if (!states.TryGetValue (name, out var s))
					states [name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}

		public void Play () { playing = clip.name; }
		public void CrossFade (string name) { playing = name; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after the first Play here, unlike Unity, where it turns false when
		/// the clip ends or is stopped.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Collider : Behaviour { }

	public class CharacterController : Collider
	{
		public Vector3 velocity;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		public void SetFloat (string name, float value) { floats [name] = value; }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collision (GameObject gameObject) { this.gameObject = gameObject; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill;
		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		float v;
		public float maxValue = 1;
		/// <summary>Clamped to 0..maxValue.</summary>
		public float value { get { return v; } set { v = Math.Clamp (value, 0f, maxValue); } }
	}
}
