/*
 * Title screen. The first key or mouse release hides the intro and shows the main menu, and the
 * buttons switch options, start the game or quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{
	public CanvasGroup IntroGroup;
	public CanvasGroup MainMenuCanvasGroup;
	public CanvasGroup MainMenuButtonsGroup;
	public CanvasGroup OptionsGroup;

	private bool pressAnyKey = true;

	void OnGUI()
	{
		if (this.pressAnyKey) 
		{
			Event e = Event.current;
			if (e != null)
			{
				// Only releases count, and the flag makes this happen once.
				if(e.type == EventType.keyUp || e.type == EventType.mouseUp)
				{
					this.IntroGroup.alpha = 0;
					GameMenu.EnableCanvasGroup(this.MainMenuCanvasGroup, true);
					this.pressAnyKey = false;
				}
			}
		}
	}

	public void OpenOptions()
	{
		GameMenu.EnableCanvasGroup(MainMenuButtonsGroup, false);
		GameMenu.EnableCanvasGroup(OptionsGroup, true);
	}
	
	public void CloseOptions()
	{
		GameMenu.EnableCanvasGroup(OptionsGroup, false);
		GameMenu.EnableCanvasGroup(MainMenuButtonsGroup, true);
	}

	public void StartNewGame()
	{
		// Loads scene index 1 from the build settings.
		Application.LoadLevel (1);
	}

	public void ExitGame()
	{
		Application.Quit ();
	}
}
