// A plain stand-in of the Unity engine, not the engine itself: objects, components and behaviours, with only what src/ and the host use.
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

		// A destroyed object equals null and converts to false, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0)
		{
			// With no delay the object is removed at once, unlike Unity, which destroys it after
			// the current Update loop.
			if (t > 0) Engine.doomed.Add((Time.time + t, obj));
			else obj.Remove();
		}

		internal virtual void Remove() { destroyed = true; }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		// Clones a GameObject with its children and components; references into the cloned hierarchy point at the clones.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// Only GameObjects can be cloned here, and a component throws InvalidCastException,
			// while Unity clones the component's whole GameObject.
			GameObject clone = ((GameObject)original).Clone(null, map);
			foreach (var copy in map.Values)
				for (var type = copy.GetType(); copy is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						object value = field.GetValue(copy);
						if (value != null && map.TryGetValue(value, out object mapped)) field.SetValue(copy, mapped);
						else if (value is Object[] array)
						{
							var items = (Object[])array.Clone();
							for (int i = 0; i < items.Length; i++)
								if (items[i] is not null && map.TryGetValue(items[i], out mapped)) items[i] = (Object)mapped;
							field.SetValue(copy, items);
						}
					}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Wake();
			return clone;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool awoken;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			awoken = !Engine.loading;
			Engine.scene.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
			foreach (var type in types) AddComponent(type);
		}

		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (awoken && activeInHierarchy) (component as MonoBehaviour)?.Message("Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in components) if (component is T found) return found;
			return default(T);
		}

		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		public T GetComponentInChildren<T>()
		{
			// This searches inactive objects too, unlike Unity's default, which returns only
			// components on active GameObjects.
			T found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found) return found;
			return default(T);
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent, unlike in Unity.
			activeSelf = value;
			if (value) Wake();
			else Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		public void SendMessage(string message, object value = null)
		{
			// A message that no component receives is ignored, while Unity's SendMessage logs an
			// error by default.
			foreach (var component in components.ToArray()) (component as MonoBehaviour)?.Message(message, value);
		}

		public static GameObject Find(string name) { return Engine.scene.Find(g => g.name == name && g.activeInHierarchy); }

		// Awake runs once, when the object is first active outside a scene's loading.
		internal void Wake()
		{
			if (Engine.loading || !activeInHierarchy) return;
			if (!awoken)
			{
				awoken = true;
				foreach (var component in components.ToArray()) (component as MonoBehaviour)?.Message("Awake");
			}
			foreach (var child in transform.children.ToArray()) child.gameObject.Wake();
		}

		internal override void Remove()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			Engine.scene.Remove(this);
			foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
			transform.parent = null;
			Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
		}

		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			var clone = (GameObject)Copy();
			clone.name = parent == null ? name + "(Clone)" : name;
			clone.components = new List<Component>();
			Engine.scene.Add(clone);
			foreach (var component in components)
			{
				var copy = (Component)component.Copy();
				copy.gameObject = clone;
				map[component] = copy;
				clone.components.Add(copy);
			}
			map[this] = clone;
			clone.transform = (Transform)map[transform];
			clone.transform.children = new List<Transform>();
			clone.transform.p = parent;
			parent?.children.Add(clone.transform);
			foreach (var child in transform.children) child.gameObject.Clone(clone.transform, map);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		// A message goes to the most-derived declaration, private ones in base classes included.
		internal void Message(string name, object argument = null)
		{
			if (!messages.TryGetValue((GetType(), name), out MethodInfo method))
			{
				for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[(GetType(), name)] = method;
			}
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wake;

		internal void Step()
		{
			// Only WaitForSeconds delays a coroutine. A coroutine started in Update that yields
			// null steps again in that frame's coroutine pass, unlike Unity, where yield null
			// resumes in the next frame.
			if (routine.MoveNext()) wake = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			else Engine.coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
