// A plain stand-in of the Unity engine, not the engine itself: a transform with a parent, whose children follow it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return p == null ? localPosition : p.position + p.rotation * localPosition; }
			set { localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
		}

		public Quaternion rotation
		{
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}

		public Transform parent { get { return p; } set { SetParent(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
		public void SetParent(Transform parent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			p?.children.Remove(this);
			p = parent;
			p?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Rotate(Vector3 eulers, Space relativeTo) { rotation = Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation; }

		/// <summary>Turns the forward axis at the target, keeping the world's up.</summary>
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			rotation = Quaternion.AngleAxis(System.MathF.Atan2(d.x, d.z) * 180 / System.MathF.PI, Vector3.up)
				* Quaternion.AngleAxis(-System.MathF.Asin(d.y / d.magnitude) * 180 / System.MathF.PI, Vector3.right);
		}
	}
}
