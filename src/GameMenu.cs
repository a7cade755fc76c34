/*
 * In-game pause menu. Releasing Escape toggles it, and opening it freezes time and hides the
 * advice text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour 
{
	public CanvasGroup GameMenuCanvasGroup;
	public CanvasGroup GameMenuButtonsGroup;
	public CanvasGroup OptionsGroup;

	public static bool IsOpened {get; private set;}

	void Update () 
	{
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			if(IsOpened == true)
				this.CloseGameMenu ();
			else 
				this.OpenGameMenu ();
		}
	}
	
	public void OpenGameMenu()
	{
		GUIManager.Current.AdviceTextComponent.HideAdviceText ();
		EnableCanvasGroup(GameMenuCanvasGroup, true);
		// A time scale of 0 pauses physics, coroutine waits and deltaTime-based movement until the
		// menu closes.
		Time.timeScale = 0.0f;
		IsOpened = true;
	}

	public void CloseGameMenu()
	{
		EnableCanvasGroup(GameMenuCanvasGroup, false);
		// Options are closed as well, so the next time the menu opens it shows the buttons and not
		// the options panel.
		this.CloseOptions ();
		GUIManager.Current.AdviceTextComponent.ShowAdviceText ();
		Time.timeScale = 1.0f;
		IsOpened = false;
	}

	public void OpenOptions()
	{
		EnableCanvasGroup(GameMenuButtonsGroup, false);
		EnableCanvasGroup(OptionsGroup, true);
	}

	public void CloseOptions()
	{
		EnableCanvasGroup(OptionsGroup, false);
		EnableCanvasGroup(GameMenuButtonsGroup, true);
	}

	public void ExitGame()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Hiding also turns off interaction and raycast blocking, so an invisible group cannot catch
	/// clicks.
	/// </summary>
	public static void EnableCanvasGroup(CanvasGroup canvasGroup, bool enable)
	{
		canvasGroup.alpha = enable ? 1 : 0;
		canvasGroup.interactable = enable;
		canvasGroup.blocksRaycasts = enable;
	}
}
