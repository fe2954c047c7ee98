// Stand-in for the Unity engine (UnityEngine): objects and components, the frame loop with its message
// methods and coroutines, a little physics with 2D triggers, input, an orthographic camera, the animator
// and scenes. No renderer and no sound device: only what the game's scripts, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T[] FindObjectsOfType<T>() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		int frame;
		float wakeAt;
		Coroutine waitFor;

		// Runs to the next yield and notes what it waits for.
		internal void Step()
		{
			frame = Time.frameCount;
			done = !routine.MoveNext();
			wakeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			waitFor = routine.Current as Coroutine;
		}

		internal bool ready => frame < Time.frameCount && Time.time >= wakeAt && (waitFor == null || waitFor.done);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		// Where LookAt last turned it; the stand-in keeps no other rotation.
		public Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void Translate(Vector3 translation) => position += translation;
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => forward = (worldPosition - position).normalized;
	}

	// What Rigidbody and Rigidbody2D share: forces and drag integrated into the transform each frame.
	public abstract class PhysicsBody : Component
	{
		public float mass = 1;
		public float drag;
		internal Vector3 speed, force;

		internal void Step(float seconds)
		{
			speed = (speed + force / mass * seconds) * Mathf.Max(0, 1 - drag * seconds);
			force = Vector3.zero;
			transform.position += speed * seconds;
		}
	}

	public class Rigidbody : PhysicsBody
	{
		public Vector3 velocity { get => speed; set => speed = value; }
		public void AddForce(Vector3 force) => this.force += force;
	}

	public class Rigidbody2D : PhysicsBody
	{
		public float rotation;
		public Vector2 velocity { get => speed; set => speed = value; }
		public void AddForce(Vector2 force) => this.force += force;
	}

	// A box of size around its transform's position.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider2D other)
		{
			Vector3 gap = transform.position - other.transform.position;
			return Mathf.Abs(gap.x) * 2 < size.x + other.size.x && Mathf.Abs(gap.y) * 2 < size.y + other.size.y;
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 800, pixelHeight = 600;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

		// Orthographic: the screen's middle is the camera's position, its height 2 * orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			return transform.position + new Vector3((screen.x - pixelWidth / 2f) * unitsPerPixel, (screen.y - pixelHeight / 2f) * unitsPerPixel, screen.z);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime => deltaTime;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Space = 32 }

	// Set by the host as a player's hands would: the pointer in pixels, held buttons, axes, keys pressed this frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly bool[] mouseButtons = new bool[3];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) => mouseButtons[button];
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	// The host's side of the engine: the scene's objects and the frame loop.
	public static class Engine
	{
		public const float frameSeconds = 1 / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider2D trigger, Collider2D other)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
		}

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				Time.frameCount++;
				Time.deltaTime = frameSeconds * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
				foreach (PhysicsBody body in Object.FindObjectsOfType<PhysicsBody>()) body.Step(Time.deltaTime);
				Triggers();
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
				{
					if (behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
				}
				// An inactive object's coroutines stop.
				coroutines.RemoveAll(c => c.done || !c.owner.gameObject.activeInHierarchy);
				foreach (Coroutine coroutine in coroutines.ToArray())
				{
					if (coroutine.ready) coroutine.Step();
				}
				Input.keysDown.Clear();
			}
		}

		// A message method is found by name, private or inherited, as the engine finds it.
		internal static void Send(Component component, string message, params object[] args) =>
			component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);

		static void Triggers()
		{
			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
			var now = new HashSet<(Collider2D trigger, Collider2D other)>();
			foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
			{
				foreach (Collider2D other in colliders)
				{
					if (other.gameObject != trigger.gameObject && trigger.Overlaps(other)) now.Add((trigger, other));
				}
			}
			foreach (var pair in now.Except(touching)) Tell(pair, "OnTriggerEnter2D");
			foreach (var pair in touching.Except(now)) Tell(pair, "OnTriggerExit2D");
			touching = now;
		}

		// Both objects' behaviours hear of it, each given the other's collider.
		static void Tell((Collider2D trigger, Collider2D other) pair, string message)
		{
			foreach (MonoBehaviour b in pair.trigger.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, pair.other);
			foreach (MonoBehaviour b in pair.other.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, pair.trigger);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// A scene here is a name and the code that builds its objects, which the host registers.
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Scene active;

		public static void AddScene(string name, Action build) => builders[name] = build;

		public static Scene GetActiveScene() => active;

		// Destroys the scene's objects and builds the scene anew.
		public static void LoadScene(string sceneName)
		{
			Engine.Clear();
			active = new Scene { name = sceneName };
			builders[sceneName]();
		}
	}
}
