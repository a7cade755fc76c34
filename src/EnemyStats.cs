/*
 * Enemy health that subtracts damage until it reaches zero. At that point Death marks the enemy
 * dead and stops its EnemyIA.
 */
using UnityEngine;

public class EnemyStats : MonoBehaviour
{
	public int Health;
	public bool isDead;

	private EnemyIA enemyIA;

	void Awake()
	{
		this.enemyIA = this.GetComponent<EnemyIA>();
	}

	public void TakeDamage(int damage)
	{
		// Once dead, further damage is ignored, so Death runs once.
		if (!isDead) 
		{
			Health -= damage;
			if (Health <= 0) {
				Health = 0;
				Death ();
			}
		}
	}
	
	public virtual void Death()
	{
		this.isDead = true;
		this.enemyIA.Stop();
	}
}
