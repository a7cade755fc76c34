/*
 * Boss version of EnemyStats that starts with its AI stopped, and stops it again and hides its
 * shield on every frame in which SoundController.Volume is zero or below.
 */
using UnityEngine;

public class BossStats : EnemyStats
{
	public EnemyIA enemyAI;
	public GameObject Shield;

	private void Awake()
	{
		this.enemyAI = this.GetComponent<EnemyIA> ();
		this.enemyAI.Stop ();
	}

	private void Update()
	{
		if (SoundController.Volume <= 0) 
		{
			this.enemyAI.Stop ();
			this.Shield.SetActive (false);
		}
	}

	/// <summary>
	/// The boss death sets neither isDead nor stops the AI; it only starts the boss health bar
	/// draining.
	/// </summary>
	public override void Death () 
	{
		GUIManager.Current.EnemyHealthBarComponent.DecreaseHealthInTheBar ();
	}
}
