/*
 * A door prompt whose Interact does nothing.
 */
using UnityEngine;

public class OpenDoor : InteractiveObject 
{
	private void Awake()
	{
		this.AdviceTextString = "Press [e] to open the door";
	}

	public override void Interact ()
	{
	}
}
