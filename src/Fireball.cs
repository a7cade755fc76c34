/*
 * Drives a projectile that can home on a target and explodes on a qualifying trigger contact.
 * targetType, set by SetTarget or SetTargetType, decides which tags count as hits and which stats
 * component takes damage. On impact it stops, hides its core, swaps alive particles for dead ones
 * and fades its light in Update, then destroys itself a second later; Start also destroys it after
 * ExpirationTime seconds regardless.
 */
using UnityEngine;

public class Fireball : MonoBehaviour {

	private Transform myTransform;
	public int ExpirationTime = 5;
	protected bool isStricken = false;
	public int damage = 5;
	public ParticleSystem[] AliveEffects;
	public GameObject Core;
	public GameObject DeadSystem;
	public ParticleSystem[] DeadEffects;

	public Light ExplosionLight;

	private bool isExploded = false;
	private bool mustFollowTheTarget = false;
	private Transform target;
	private CharacterType targetType;

	private void Awake () {
		myTransform = transform;
	}

	// Use this for initialization
	private void Start () {
		Destroy(gameObject,ExpirationTime);
	}
	
	// Update is called once per frame
	private void LateUpdate () {
	if(mustFollowTheTarget){
			// Homing stops once the target is deactivated and only another SetTarget call turns it
			// back on.
			if(target.gameObject.activeInHierarchy){
		myTransform.LookAt(target);
		rigidbody.AddForce(myTransform.forward * 800);
		// Only forward speed survives the steering: x and y are zeroed and z is clamped to 0..5,
		// so a z of 12 becomes 5.
		rigidbody.velocity = new Vector3(0, 0, Mathf.Clamp(rigidbody.velocity.z, 0, 5));
		}else{
			mustFollowTheTarget = false;
			}
	}
}

	protected virtual void Update(){
		if(isExploded){
			if(ExplosionLight.intensity > 0){
				// Fades at 15 per second, so an intensity of 6 is gone in 0.4 seconds, before the
				// one-second destroy.
				ExplosionLight.intensity -= 15 * Time.deltaTime;
		}
	}
	}


	// On Trigger Hit
	private void OnTriggerEnter(Collider target){
		if(!isStricken){
		if(targetType == CharacterType.Enemy){
				if(target.gameObject.tag == "Enemy"){
					Impact(target.gameObject);
				}
				else if(target.gameObject.tag == "SkillEnemy"){
					// Hitting the opposing side's skill ends the fireball without dealing damage.
					Impact();
				}
			}
		else if(targetType == CharacterType.Player){
				if(target.gameObject.tag == "Player"){
					Impact(target.gameObject);
				}
				else if(target.gameObject.tag == "SkillPlayer"){
					Impact();
				}
			}
		if(target.gameObject.layer == 11){
				Impact();
			}
		}
	}

	private void Impact(){
		if(mustFollowTheTarget){
			mustFollowTheTarget = !mustFollowTheTarget;
		}
		rigidbody.velocity = Vector3.zero;
		isStricken = true;
		collider.enabled = false;
		Core.SetActive(false);
		DeadSystem.SetActive(true);

		//Light send for the Explosion
		isExploded = true;
		//Executing Effects
		EnableAllEffects(DeadEffects);
		DisableAllEffects(AliveEffects);
		//Reset the skill/bullet
		Destroy(this.gameObject,1);
	}

	private void Impact(GameObject target){
		if(target!=null){
			MakeDamage(target);	
		}
		Impact();
	}

	private void EnableAllEffects(ParticleSystem[] effects){
		for(int effect = 0; effect < effects.Length; ++effect){
			if(effects[effect] != null){
				effects[effect].Play();
				}
			}
		}
	private void DisableAllEffects(ParticleSystem[] effects){
			for(int effect = 0; effect < effects.Length; ++effect){
				if(effects[effect] != null){
					effects[effect].Stop();
				}
			}
		}

	private void MakeDamage(GameObject target){
		if(targetType == CharacterType.Enemy){
			// Enemies are looked up through the parent chain, so a child collider still finds
			// EnemyStats; players need CharacterManager on the hit object itself.
			target.GetComponentInParent<EnemyStats>().TakeDamage(damage);
		} else {
			target.GetComponent<CharacterManager>().TakeDamage(damage);
		}
	}

		public void SetTarget(Transform target, CharacterType type){
			this.target = target;
			targetType = type;
			mustFollowTheTarget = true;
		}

	public void SetTargetType(CharacterType type){
		targetType = type;
		if(targetType == CharacterType.Enemy){
			transform.gameObject.layer = 8;
		}else
		if(targetType == CharacterType.Player){
			transform.gameObject.layer = 9;
		}
	}
	
}
