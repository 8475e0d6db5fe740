// Stand-in for the Unity engine (UnityEngine): only the members the scripts call, plus AddComponent
// for the host. No rendering, physics or audio output; objects keep what is set on them, and
// Engine (UnityEngine.Engine.cs) runs the scenes and the scripts' lifecycle as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>The first component of type T on an object active in the scene, in creation order.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy)
					continue;
				T found = go.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Gives the name alone, where Unity's Object.ToString also adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.ActiveChanged(this, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				// Only a switch to enabled sends a message here; turning a script off sends no
				// OnDisable, unlike Unity, which calls it.
				if (value && !was && this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
					Engine.Send(script, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Calls the method by name after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, time, () => Engine.Send(this, methodName), methodName);
		}

		/// <summary>Drops this script's pending Invoke calls of that method.</summary>
		public void CancelInvoke(string methodName)
		{
			Engine.Cancel(this, methodName);
		}

		/// <summary>Runs the coroutine method by name; it stops when the object is deactivated.</summary>
		public void StartCoroutine(string methodName)
		{
			Engine.Step(this, (System.Collections.IEnumerator)Engine.Send(this, methodName));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// On a root transform the parent is null and this throws, where Unity reorders root
		/// objects in the scene.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(index, this);
		}

		public Vector3 position
		{
			// Parent scale plays no part, unlike Unity, whose world position includes the parents'
			// scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>Turns by Euler angles in degrees about the transform's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt((a - b).sqrMagnitude); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>Degrees, applied about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		/// <summary>Faces along forward with the world's up kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			float length = (float)Math.Sqrt(forward.sqrMagnitude);
			if (length == 0)
				return identity;
			float yaw = (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(forward.y / length) * 180 / Math.PI);
			return Euler(pitch, yaw, 0);
		}

		private static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public override string ToString() { return FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})"); }
	}

	/// <summary>The active camera tagged MainCamera is Camera.main.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
						return camera;
				}
				return null;
			}
		}
	}

	/// <summary>Keeps its settings and whether it plays; no sound is output.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		/// <summary>
		/// Play marks a disabled source as playing here, where Unity warns and plays nothing.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	/// <summary>Keeps the parameters set on it; no animation is played.</summary>
	public class Animator : Behaviour
	{
		public readonly SortedDictionary<string, float> parameters = new SortedDictionary<string, float>();
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}

	public class Collider : Behaviour { }

	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.LoadedScene; } }
		/// <summary>
		/// A name not in Scenes sets Pending to -1 here; Unity instead logs an error and loads
		/// nothing.
		/// </summary>
		public static void LoadLevel(string name) { Engine.Pending = Engine.Scenes.FindIndex(scene => scene.Name == name); }
		public static void LoadLevel(int index) { Engine.Pending = index; }
		/// <summary>
		/// OpenURL and Quit only print a line, which the tests count, where Unity opens the address
		/// or closes the player.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input
	{
		/// <summary>The device's acceleration, set by the host.</summary>
		public static Vector3 acceleration;
	}
}
