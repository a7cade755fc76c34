/*
 * Holds a UI Text and the CanvasGroup that shows it; setting the text and showing or hiding it are
 * separate calls, and visibility only switches the group's alpha between 1 and 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdviceText : MonoBehaviour 
{
	public Text TextComponent;
	public CanvasGroup CanvasGroupComponent;

	public void SetAdviceText(string _text)
	{
		this.TextComponent.text = _text;
	}

	public void ShowAdviceText()
	{
		this.CanvasGroupComponent.alpha = 1;
	}

	public void HideAdviceText()
	{
		this.CanvasGroupComponent.alpha = 0;
	}
}
