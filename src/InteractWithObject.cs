/*
 * An interactive object that sets a prompt but does nothing when interacted with.
 */
using UnityEngine;

public class InteractWithObject : InteractiveObject 
{
	private void Awake()
	{
		this.AdviceTextString = "Press [e] to interact";
	}

	public override void Interact ()
	{
	}
}
