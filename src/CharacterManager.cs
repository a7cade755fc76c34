/*
 * Player controller that reads the Attack, Block and Interact buttons each frame while the player
 * is alive, casts fireballs at enemies, and runs a shield that drains while raised and refills
 * afterwards. Health and shield are pushed as 0–1 fractions to the sliders on GUIManager.Current.
 * Death detaches the camera, plays the death animation and, two seconds later, hides the player
 * and asks SpawnController to respawn it. Respawn and CharacterReset restore health and rerun
 * Start, which resets the flags and moves the player back to SpawnPoint.
 */
using UnityEngine;
using System.Collections;

public class CharacterManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; other classes reach the player only through this, so one instance is expected
	/// per scene.
	/// </summary>
	public static CharacterManager Current;

	public GameObject FireballPrefab;
	public GameObject ShieldGameObject;
	public Transform SpellSpawn;
	public Transform SpawnPoint;
	private Transform myTransform;
	public float BoltSpeed;

	private Animator anim;
	private CharacterMovement movement;
	private bool HasGrabbedTheItem;

	public float Health;
	private float maxHealth;

	/// <summary>
	/// Shield cycle: 0 means ready to raise, -1 means raised and draining, 1 means empty and
	/// recharging. Block only works from 0.
	/// </summary>
	private int shieldState;
	public float ShieldDecreaseTime = 20;
	public float ShieldIncreaseTime = 10;

	public InteractiveObject InteractiveObject {get;set;}
	public InteractiveObject GrabbedObject {get;set;}
	public bool CanAttack {get; private set;}
	public float ShieldRecharge {get;set;}
	public bool IsDead {get;set;}


	private void Awake()
	{
		myTransform = transform;
		movement = myTransform.GetComponent<CharacterMovement>();
		Current = this;
		
		// The Health set in the Inspector is taken as the maximum, before any damage lowers it.
		maxHealth = Health;

		anim = GetComponentInChildren<Animator>();
	}

	private void Start()
	{
		IsDead = false;
		CanAttack = true;
		movement.CanMove = true;
		ResetPosition ();
		ShieldRecharge = 100;
		shieldState = 0;
	}

	private void Update()
	{
		if(!IsDead)
		{
			// Only one action runs per frame, with Attack first, then Block, then Interact. The
			// shield still drains or refills each frame.
			if(Input.GetButtonDown("Attack") && CanAttack)
			{
				StartCoroutine(Attack());
			}else if(Input.GetButtonDown ("Block") && shieldState == 0)
			{
				Block();
			}
			else if(Input.GetButtonDown("Interact"))
			{
				Interact();
			}

			DecreaseOrIncreaseShield();
		}
	}

	IEnumerator Attack()
	{
		// CanAttack only becomes true again through EndAttack, so no new attack can start until
		// something calls it.
		CanAttack = false;
		anim.SetTrigger ("Attack");
		// The fireball appears half a second after the trigger.
		yield return new WaitForSeconds (0.5f);
		GameObject fireball = Instantiate(FireballPrefab, SpellSpawn.position, SpellSpawn.rotation) as GameObject;
		fireball.rigidbody.GetComponent<Fireball> ().SetTargetType (CharacterType.Enemy);
		fireball.rigidbody.AddForce(fireball.transform.forward * BoltSpeed);
	}

	public void EndAttack()
	{
		CanAttack = true;
	}

	void Block()
	{
		shieldState = -1;
		this.ShieldGameObject.SetActive (true);
	}

	void DecreaseOrIncreaseShield()
	{
		// With ShieldDecreaseTime at 20, a full shield of 100 lasts 5 seconds. With
		// ShieldIncreaseTime at 10, it then takes 10 seconds to refill and become usable again.
		if( shieldState == -1 )
		{
			 ShieldRecharge -= Time.deltaTime * ShieldDecreaseTime;
			if( ShieldRecharge <= 0 ) 
			{
				ShieldRecharge = 0;
				shieldState = 1;
				this.ShieldGameObject.SetActive(false);
			}
		}
		else
		{
			if( shieldState == 1 )
			{
				ShieldRecharge += Time.deltaTime * ShieldIncreaseTime;
				if ( ShieldRecharge >= 100 )
				{
					ShieldRecharge = 100;
					shieldState = 0;
				}
			}
		}

		// The slider still updates while the shield is at rest, so it stays in step after a reset.
		GUIManager.Current.ShieldSliderComponent.value = this.ShieldRecharge / 100.0f;
	}

	public void TakeDamage(int damage)
	{
		// A dead player takes no more damage, so Death and its Die coroutine run once.
		if(IsDead)
			return;
		Health -= damage;
		if(Health <= 0)
		{
			Health = 0;
			Death();
		}
		// The slider shows a fraction of maxHealth, for example 30 of 120 is 0.25.
		GUIManager.Current.HealthSliderComponent.value = Health/maxHealth;
	}

	public void Respawn()
	{
		CharacterReset();
	}

	void Death()
	{
		VisualCamera.Current.Detach ();
		IsDead = true;
		// The shield is reset to ready, so it is available again after the respawn.
		shieldState = 0;
		movement.CanMove = false;
		ShieldGameObject.SetActive (false);
		StartCoroutine (Die ());
	}

	IEnumerator Die()
	{
		anim.SetTrigger ("Die");
		yield return new WaitForSeconds (2f);
		myTransform.gameObject.SetActive (false);
		// The player object is already inactive here; SpawnController is expected to call Respawn
		// or CharacterReset.
		SpawnController.Current.RespawnPlayer ();
	}

	void Interact()
	{
		// Interact toggles HasGrabbedTheItem. The first press only calls Interact on the object in
		// range, and the second press releases whatever GrabbedObject holds. If nothing was
		// grabbed, the flag is simply cleared.
		if (!HasGrabbedTheItem) 
		{
			if(InteractiveObject != null)
			{
				this.InteractiveObject.Interact ();
				HasGrabbedTheItem = true;
			}
		} 
		else if(GrabbedObject != null)
		{
			ReleaseGrabbedObject ();
			HasGrabbedTheItem = false;
		}
		else
		{
			HasGrabbedTheItem = false;
		}
	}

	public void GrabObject(InteractiveObject interactiveObject)
	{
		// Disabling the component stops its trigger callbacks from changing the advice text while
		// it is carried. Parenting it to the player makes it move with the player.
		interactiveObject.enabled = false;
		interactiveObject.transform.SetParent (myTransform);
		GrabbedObject = interactiveObject;
	}

	public void ReleaseGrabbedObject()
	{
		// This needs a non-null GrabbedObject; Interact checks for it before calling.
		GrabbedObject.transform.SetParent (null);
		GrabbedObject.enabled = true;
		GrabbedObject = null;
	}

	public void CharacterReset()
	{
		Health = maxHealth;
		GUIManager.Current.HealthSliderComponent.value = Health/maxHealth;
		// Calling Start again resets IsDead, CanAttack, CanMove and the shield, and teleports the
		// player to SpawnPoint.
		Start ();
		VisualCamera.Current.ResetCamera ();
	}

	void ResetPosition()
	{
		myTransform.position = this.SpawnPoint.position;
		myTransform.rotation = this.SpawnPoint.rotation;
	}
}
