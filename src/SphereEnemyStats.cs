/*
 * Extends enemy death by hiding the sphere's mesh, halo and collider, playing its explosion and
 * leaving a scroll where it died.
 */
using UnityEngine;

public class SphereEnemyStats : EnemyStats
{

    public GameObject ScrollPrefab;
    public ParticleSystem Explosion;
    public override void Death()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        (gameObject.GetComponent("Halo") as Behaviour).enabled = false;
        Explosion.Play();
        gameObject.GetComponent<SphereCollider>().enabled = false;
        base.Death();
        // The scroll uses the prefab's own rotation, not the enemy's.
        Instantiate(ScrollPrefab, transform.position, ScrollPrefab.transform.rotation);
    }
}
