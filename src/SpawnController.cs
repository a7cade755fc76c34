/*
 * Gives global access through a static instance that reactivates the player and respawns it after
 * a set delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public float PlayerRespawnAfter;
    public GameObject Player;
    public static SpawnController Current;
    CharacterManager characterManager;

    void Awake()
    {
        Current = this;
    }

    public void RespawnPlayer()
    {
        StartCoroutine(Respawn());
    }

    /// <summary>
    /// Because the coroutine runs on this controller and not on the inactive player, the wait can
    /// finish; the Player object is then reactivated before CharacterManager.Current.Respawn runs.
    /// </summary>
    public System.Collections.IEnumerator Respawn()
    {
        yield return new WaitForSeconds(PlayerRespawnAfter);
        Player.SetActive(true);
        CharacterManager.Current.Respawn();
    }

}
