/*
 * Spins TransformToRotate around the world up axis at speedRotation degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour 
{
	public Transform TransformToRotate;
	public float speedRotation = 100;

	void Update () 
	{
		this.RotateAnimation ();
	}

	void RotateAnimation()
	{
		this.TransformToRotate.Rotate (speedRotation * Vector3.up * Time.deltaTime, Space.World);
	}
}
