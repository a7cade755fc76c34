/*
 * Scene-wide access point for the HUD sliders and panels, reached through Current, which Awake
 * sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour 
{
	public static GUIManager Current;

	public Slider HealthSliderComponent;
	public Slider ShieldSliderComponent;
	public DialogBox DialogBoxComponent;
	public AdviceText AdviceTextComponent;
	public EnemyHealthBar EnemyHealthBarComponent;
	
	private void Awake()
	{
		Current = this;
	}
}
