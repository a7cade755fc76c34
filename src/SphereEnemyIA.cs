/*
 * Enemy attack that, after a half-second windup, fires a fireball homing on the player, then waits
 * a random cooldown before attacking again.
 */
using UnityEngine;
using System.Collections;

public class SphereEnemyIA : EnemyIA {

	protected override void Awake(){
		myTransform = transform;
	}
	
	protected override IEnumerator CastAttack() {
		canAttack = false;
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject fireball = Instantiate(FireballPrefab, SpellSpawn.position, SpellSpawn.rotation) as GameObject;
		fireball.rigidbody.AddForce(fireball.transform.forward * BoltSpeed);
		// Player type also restricts which tags this fireball damages.
		fireball.GetComponent<Fireball>().SetTarget(target, CharacterType.Player);
		
		yield return new WaitForSeconds(Random.Range(MinRate, MaxRate));
		canAttack = true;
	}
}
