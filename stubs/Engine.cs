// A plain stand-in of the Unity engine, not the engine itself: the frame loop, contacts, time, input, screen and application, with what the host needs to drive them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static bool loading;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(float time, Object target)> doomed = new List<(float, Object)>();
		static readonly List<(GameObject, GameObject)> contacts = new List<(GameObject, GameObject)>();

		/// <summary>The host's builder of scene i, called by Application.LoadLevel.</summary>
		public static Action<int> BuildScene;

		internal static List<T> Find<T>() { return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList(); }

		/// <summary>One frame: physics, Start, Update, coroutines, LateUpdate, OnGUI, then the timed destroys.</summary>
		public static void Frame(float step = 1 / 32f)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			contacts.RemoveAll(c => c.Item1.destroyed || c.Item2.destroyed);
			foreach (var (a, b) in contacts.ToArray()) Contact(a, b, "OnTriggerStay");
			// Bodies move by their velocity alone, with no gravity or collisions, unlike Unity,
			// where a Rigidbody falls under gravity by default.
			foreach (var body in Find<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
			var behaviours = Find<MonoBehaviour>();
			foreach (var behaviour in behaviours)
				if (!behaviour.started && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					behaviour.Message("Start");
				}
			Send(behaviours, "Update");
			foreach (var coroutine in coroutines.ToArray())
				if (coroutine.wake <= Time.time && coroutines.Contains(coroutine)) coroutine.Step();
			Send(behaviours, "LateUpdate");
			Event.current = Input.guiEvent;
			Send(behaviours, "OnGUI");
			Event.current = null;
			foreach (var doom in doomed.ToArray())
				if (doom.time <= Time.time && doomed.Remove(doom)) Object.Destroy(doom.target);
			Input.EndFrame();
		}

		static void Send(List<MonoBehaviour> behaviours, string message)
		{
			foreach (var behaviour in behaviours) if (behaviour.isActiveAndEnabled) behaviour.Message(message);
		}

		/// <summary>The host says two objects touch: both get OnTriggerEnter now and OnTriggerStay every frame until Part.</summary>
		public static void Touch(GameObject a, GameObject b)
		{
			contacts.Add((a, b));
			Contact(a, b, "OnTriggerEnter");
		}

		public static void Part(GameObject a, GameObject b)
		{
			contacts.Remove((a, b));
			Contact(a, b, "OnTriggerExit");
		}

		static void Contact(GameObject a, GameObject b, string message)
		{
			Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
			if (!a.activeInHierarchy || !b.activeInHierarchy || !colliderA.enabled || !colliderB.enabled) return;
			a.SendMessage(message, colliderB);
			b.SendMessage(message, colliderA);
		}

		/// <summary>Keeps a built object out of the scene, as a prefab asset that Instantiate clones.</summary>
		public static void Prefab(GameObject prefab)
		{
			scene.Remove(prefab);
			foreach (var child in prefab.transform.children) Prefab(child.gameObject);
		}

		internal static void Load(int index)
		{
			foreach (var root in scene.Where(g => g.transform.parent == null).ToArray()) root.Remove();
			contacts.Clear();
			doomed.Clear();
			loading = true;
			BuildScene(index);
			loading = false;
			foreach (var root in scene.Where(g => g.transform.parent == null).ToArray()) root.Wake();
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		/// <summary>
		/// This returns deltaTime unchanged, while Unity's smoothDeltaTime is a smoothed value.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode { Escape = 27 }

	public enum EventType { mouseUp = 1, keyUp = 5 }

	public class Event
	{
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;
	}

	/// <summary>The host presses and releases buttons and keys by name and sets axes; down and up last one frame.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Event guiEvent;
		public static Vector3 mousePosition;

		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		/// <summary>
		/// The set value comes back at once, while Unity's keyboard axes ease toward it over
		/// several frames.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }

		public static void Press(string name)
		{
			held.Add(name);
			down.Add(name);
		}

		public static void Release(string name)
		{
			held.Remove(name);
			up.Add(name);
			guiEvent = new Event { type = EventType.keyUp };
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			guiEvent = null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable here; in Unity, Screen.width and Screen.height are read-only.
		/// </summary>
		public static int width = 1920, height = 1080;
		public static bool fullScreen;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quitRequested;

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.Load(index);
		}

		/// <summary>
		/// Quit only sets a flag for the host to read, while Unity closes the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}
}
