// A plain stand-in of the Unity engine, not the engine itself: the UI controls that src/ uses and their change events.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent<T>
	{
		System.Action<T> calls;
		public void AddListener(System.Action<T> call) { calls += call; }
		public void Invoke(T value) { calls?.Invoke(value); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	/// <summary>The value stays within 0..1; a change fires onValueChanged.</summary>
	public class Slider : Behaviour
	{
		float current;
		public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return current; }
			set
			{
				value = Mathf.Clamp(value, 0, 1);
				if (value == current) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Toggle : Behaviour
	{
		bool current;
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn
		{
			get { return current; }
			set
			{
				if (value == current) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
