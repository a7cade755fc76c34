/*
 * Deals 500 damage on every physics step that a living layer-10 character stays inside the lava
 * trigger.
 */
using UnityEngine;

public class LavaScript : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if(other != null && other.gameObject.layer == 10)
        {
            // The IsDead check stops damage once the character has died.
            if(!other.gameObject.GetComponentInParent<CharacterManager>().IsDead)
                other.gameObject.GetComponentInParent<CharacterManager>().TakeDamage(500);
        }
    }
}
