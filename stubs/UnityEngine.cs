// Stand-in for the Unity engine (namespace UnityEngine): only the members the scripts call, plus
// the host's part that Unity's player loop and input devices do (GameObject.AddComponent,
// Engine.Step, Engine.Reset, Input.Press, Input.Release, Input.SetAxis). No physics, no
// rendering, no devices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal float destroyAt = float.MaxValue;
		internal bool gone;

		public static implicit operator bool(Object o) => o != null && !o.gone;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((original as Component)?.gameObject ?? (GameObject)original).Copy();
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is Component c ? copy.GetComponent(c.GetType()) : copy;
		}

		public static void Destroy(Object obj, float t = 0f) => obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);

		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		internal bool live => !gone && activeSelf && (transform.parent == null || transform.parent.gameObject.live);

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// The host's part: adds a component and calls its Awake and OnEnable at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Awaken(c);
			return c;
		}

		static void Awaken(Component c)
		{
			Engine.Call(c, "Awake");
			Engine.Call(c, "OnEnable");
		}

		internal GameObject Copy()
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (var child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			foreach (var c in components.Skip(1))
			{
				var clone = c.Clone(copy);
				copy.components.Add(clone);
				Awaken(clone);
			}
			return copy;
		}

		/// <summary>
		/// Only the flag changes here, unlike Unity, which calls OnDisable or OnEnable on the
		/// object's scripts when it is deactivated or activated. The object just drops out of Find,
		/// the frame calls and coroutine resumes while it is inactive.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SendMessage(string methodName, object value = null)
		{
			var found = false;
			foreach (var c in components.ToList())
				found |= Engine.Call(c, methodName, value);
			if (!found)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.live && g.name == name);

		/// <summary>
		/// Any tag string works here and gives null when no live object has it, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.live && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal Component Clone(GameObject owner)
		{
			// This is a shallow field copy. Unity's Instantiate points references to objects
			// inside the copied hierarchy at their copies, but here a cloned script's fields still
			// reference the original's objects.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Debug.Log(message);

		public void StartCoroutine(string methodName) => Engine.Call(this, methodName);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 right => rotation * new Vector3(1f, 0f, 0f);
		public Transform root => parent == null ? this : parent.root;

		public Transform FindChild(string name) => children.FirstOrDefault(t => t.gameObject.name == name);

		public void Translate(float x, float y, float z) => position += TransformDirection(new Vector3(x, y, z));

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	/// <summary>
	/// The host's part of Unity's player loop: one frame step and a reset for tests.
	/// </summary>
	public static class Engine
	{
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(Component owner, IEnumerator routine, float wake)> routines = new List<(Component, IEnumerator, float)>();

		/// <summary>
		/// Calls each method of that name, public or private, passing the value when it takes one;
		/// an iterator runs as a coroutine. False when there is none.
		/// </summary>
		internal static bool Call(Component c, string name, object value = null)
		{
			var found = false;
			foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name))
			{
				found = true;
				var args = m.GetParameters().Length == 0 ? null : new[] { value };
				if (m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
					Resume(c, routine);
			}
			return found;
		}

		static void Resume(Component owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		static List<MonoBehaviour> Scripts() => GameObject.scene.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Each(string name)
		{
			foreach (var s in Scripts())
				if (started.Contains(s))
					Call(s, name);
		}

		/// <summary>
		/// One frame: advances Time, calls Start once, then FixedUpdate, Update, due coroutines,
		/// LateUpdate and OnGUI on active objects, removes destroyed objects and clears the
		/// frame's presses.
		/// </summary>
		public static void Step(float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var s in Scripts())
				if (started.Add(s))
					Call(s, "Start");
			// FixedUpdate runs exactly once per step whatever deltaTime is, unlike Unity, which
			// runs it on a fixed timestep and so may call it several times, or not at all, in one
			// frame.
			Each("FixedUpdate");
			Each("Update");
			foreach (var r in routines.Where(r => r.wake <= Time.time).ToList())
			{
				routines.Remove(r);
				if (r.owner.gameObject.live)
					Resume(r.owner, r.routine);
			}
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var g in GameObject.scene.Where(g => g.destroyAt <= Time.time).ToList())
				Remove(g);
			Input.EndFrame();
		}

		static void Remove(GameObject g)
		{
			if (g.gone)
				return;
			foreach (var child in g.transform.children.ToList())
				Remove(child.gameObject);
			if (g.live)
				foreach (var s in g.components.OfType<MonoBehaviour>())
					Call(s, "OnDisable");
			g.gone = true;
			g.transform.parent = null;
			GameObject.scene.Remove(g);
		}

		/// <summary>
		/// A fresh run: empty scene, time 0, no input, no saved prefs, no quit asked.
		/// </summary>
		public static void Reset()
		{
			foreach (var g in GameObject.scene.ToList())
				Remove(g);
			started.Clear();
			routines.Clear();
			Time.time = Time.deltaTime = 0f;
			PlayerPrefs.values.Clear();
			Input.held.Clear();
			Input.axes.Clear();
			Input.EndFrame();
			Application.quitRequested = false;
		}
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

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && v == this;

		public override int GetHashCode() => (x, y, z).GetHashCode();

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1f };

		/// <summary>
		/// Rotates v: v + w t + u x t, with u the vector part and t = 2 u x v.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2f;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape, Space }

	/// <summary>
	/// Keys, buttons and mouse buttons by name ("a", "escape", "Jump", "mouse 0"); the host presses
	/// and releases them and sets axes for the next frame.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void Press(string name)
		{
			held.Add(name);
			down.Add(name);
		}

		public static void Release(string name)
		{
			held.Remove(name);
			up.Add(name);
		}

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		public static bool GetKeyDown(string name) => down.Contains(name);

		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());

		public static bool GetKeyUp(string name) => up.Contains(name);

		/// <summary>
		/// This gives the value the host set at once, unlike Unity's keyboard axes, which ramp
		/// towards it by their sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

		public static bool GetButton(string buttonName) => held.Contains(buttonName);

		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
	}

	public static class Application
	{
		public static bool quitRequested { get; internal set; }

		/// <summary>
		/// This only sets the flag, whereas in Unity the player shuts down.
		/// </summary>
		public static void Quit() => quitRequested = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Mathf
	{
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;

		public static void SetInt(string key, int value) => values[key] = value;

		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : string.Empty;

		public static void SetString(string key, string value) => values[key] = value;

		public static void Save() { }
	}

	public class GUITexture : Component
	{
		public Color color;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Mass 1, as an impulse.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force;
	}

	/// <summary>
	/// Moves its transform; the ground is at y = 0.
	/// </summary>
	public class CharacterController : Component
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			var p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded)
				p.y = 0f;
			transform.position = p;
		}
	}

	public struct Particle
	{
		public float energy;
		public Vector3 position;
	}

	/// <summary>
	/// The host sets its particles; particles hands out a copy, as Unity does.
	/// </summary>
	public class ParticleEmitter : Component
	{
		Particle[] list = new Particle[0];
		public float maxEnergy;

		public Particle[] particles
		{
			get => (Particle[])list.Clone();
			set => list = (Particle[])value.Clone();
		}

		public int particleCount => list.Length;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The attribute is ignored here. Unity's AddComponent adds the required component first,
		/// but in this stub the host must add it itself.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
