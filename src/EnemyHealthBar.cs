/*
 * Shows the boss health bar. When triggered, it drains the bar at a fixed rate and, once it is
 * empty, hides the bar and starts the Stanza1 end dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour 
{
	public CanvasGroup CanvasGroupComponent;
	public Slider EnemyHealthSlider;
	public EnemyStats BossEnemyStats;

	private bool decrease;
	private float damagePerSec = 25.0f;

	private void Update()
	{
		if (this.decrease) 
		{
			// 25 per second divided by 100 empties a full bar of 1.0 in 4 seconds.
			this.EnemyHealthSlider.value -= this.damagePerSec * Time.deltaTime / 100.0f;

			if(this.EnemyHealthSlider.value <= 0)
				this.ContinueWithTheDialog ();
		}
	}

	public void ShowEnemyHealthBar()
	{
		this.CanvasGroupComponent.alpha = 1;
	}

	private void HideEnemyHealthBar()
	{
		this.CanvasGroupComponent.alpha = 0;
	}

	public void DecreaseHealthInTheBar()
	{
		this.decrease = true;
	}

	private void ContinueWithTheDialog()
	{
		this.HideEnemyHealthBar ();
		// Disabling the component stops Update, so the end dialog is started only once.
		this.enabled = false;
		Stanza1.Current.StartEndDialog ();
	}
}
