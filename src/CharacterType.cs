/*
 * Labels a character as the player or an enemy, with fixed numeric values.
 */
using UnityEngine;

public enum CharacterType
{
    Player = 0,
    Enemy = 1,

}
