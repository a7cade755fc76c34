/*
 * An interactive object that the player picks up and carries when interacting with it.
 */
using UnityEngine;

public class GrabObject : InteractiveObject 
{
	private void Awake()
	{
		this.AdviceTextString = "Press [e] to grab the object";
	}

	public override void Interact ()
	{
		CharacterManager.Current.GrabObject (this);
	}

	public void DestoryItem()
	{
		// This clears the player's reference and the prompt first, because OnTriggerExit does not
		// run once the object is destroyed.
		CharacterManager.Current.InteractiveObject = null;
		GUIManager.Current.AdviceTextComponent.SetAdviceText (string.Empty);
		Destroy (this.gameObject);
	}
}
