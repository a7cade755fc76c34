/*
 * Makes this point the respawn location of the first layer-10 character that enters it, then
 * switches itself off.
 */
using UnityEngine;

public class SpawnPointSensor : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 10)
        {
            other.GetComponentInParent<CharacterManager>().SpawnPoint = transform;
            this.gameObject.SetActive(false);
        }
    }
}
