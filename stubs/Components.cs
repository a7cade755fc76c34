// A plain stand-in of the Unity engine, not the engine itself: the built-in components that src/ uses, holding their state; there is no physics, rendering or sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour { }

	public class SphereCollider : Collider { }

	/// <summary>The ground is y = 0.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get { return transform.position.y <= 0; } }

		public void Move(Vector3 motion)
		{
			Vector3 next = transform.position + motion;
			next.y = System.MathF.Max(next.y, 0);
			transform.position = next;
		}
	}

	/// <summary>The velocity moves the object every frame.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>One physics step of 0.02 s on a mass of 1.</summary>
		public void AddForce(Vector3 force) { velocity += force * 0.02f; }
	}

	public enum CameraClearFlags { SolidColor = 2 }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public int cullingMask = -1;

		public static Camera main { get { return Engine.Find<Camera>().Find(c => c.enabled && c.tag == "MainCamera"); } }
	}

	/// <summary>Records the triggers and bools set on it; the host plays the animation events.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class MeshRenderer : Behaviour
	{
		public Material material = new Material();
	}

	public class Halo : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
	}

	public class Sprite : Object { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}
