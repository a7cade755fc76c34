/*
 * Enemy AI that, once given a target and not stopped, turns to face the player each frame and
 * casts fireballs at them. It stops while the player is dead or inactive.
 */
using UnityEngine;
using System.Collections;

public class EnemyIA : MonoBehaviour 
{
	public GameObject FireballPrefab;
	public Transform SpellSpawn;
	public float BoltSpeed;

	protected Transform myTransform;
	protected Transform target;
	private GameObject targetGObj;
	/// <summary>
	/// False by default, so the AI acts as soon as it has a target unless Stop is called.
	/// </summary>
	private bool stop;

	public float MinRate;
	public float MaxRate;

	private Animator anim;
	private CharacterManager targetManager;

	protected bool canAttack = true;

	protected virtual void Awake()
	{
		myTransform = transform;
		anim = GetComponentInChildren<Animator>();
	}
	
	void Update()
	{
		// targetManager is read here, so the target must carry a CharacterManager. An inactive
		// player, such as one waiting to respawn, is ignored.
		if(!stop && target != null && !targetManager.IsDead && targetGObj.activeInHierarchy)
		{
			myTransform.LookAt (target);

			if(canAttack)
			{
				StartCoroutine(CastAttack());
			}
		}
	}

	protected virtual IEnumerator CastAttack()
	{
		// Only EndAttack sets canAttack back to true, so the random wait at the end does not by
		// itself set the firing rate.
		canAttack = false;
		anim.SetTrigger ("Attack");
		yield return new WaitForSeconds (0.5f);
		GameObject fireball = Instantiate(FireballPrefab, SpellSpawn.position, SpellSpawn.rotation) as GameObject;
		fireball.rigidbody.AddForce(fireball.transform.forward * BoltSpeed);
		// The target is passed so the fireball knows which player to damage.
		fireball.GetComponent<Fireball>().SetTarget(target, CharacterType.Player);
		yield return new WaitForSeconds(Random.Range(MinRate,MaxRate));
	}

	public void SetTarget(Transform target)
	{
		this.target = target;
		this.targetGObj = target.gameObject;
		this.targetManager = targetGObj.GetComponent<CharacterManager> ();
	}

	public void Play()
	{
		this.stop = false;
	}

	public void Stop()
	{
		this.stop = true;
	}

	public void EndAttack()
	{
		this.canAttack = true;
	}
}
