/*
 * Base class for objects the player can use. Entering the trigger registers the object with
 * CharacterManager and shows its prompt, and leaving clears both.
 */
using UnityEngine;

public abstract class InteractiveObject : MonoBehaviour 
{
	protected string AdviceTextString {get;set;}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			CharacterManager.Current.InteractiveObject = this;
			GUIManager.Current.AdviceTextComponent.SetAdviceText (this.AdviceTextString);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player") 
		{
			// Leaving clears the slot even if another object has taken it since.
			CharacterManager.Current.InteractiveObject = null;
			GUIManager.Current.AdviceTextComponent.SetAdviceText (string.Empty);
		}
	}

	public abstract void Interact ();
}
