/*
 * Shows the credits and freezes time when the player enters this trigger. Afterwards, releasing
 * Escape loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour 
{
	public CanvasGroup CreditsGroup;
	bool pressEsc;
	
	// Use this for initialization
	void Awake () 
	{
		pressEsc = false;
		// The time scale is restored on load, because End and GameMenu can leave it at 0.
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( pressEsc && Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			End();
		}
	}
	
	void End()
	{
		CreditsGroup.alpha = 1;
		pressEsc = true;
		// Input still reads while time is frozen, so Update can still catch Escape.
		Time.timeScale = 0;
	}
}
