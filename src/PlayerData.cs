/*
 * Serializable snapshot of the player's level, experience, health, fury and position, filled in
 * the constructor from the PlayerController singleton's CharacterStats, HealthManager and
 * FuryManager.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public float [] position;
    public int level;
    public int exp;
    public int health;
    public int fury;

    public PlayerData()
    {
        GameObject player = PlayerController.MyInstance.gameObject;

        exp = player.GetComponent<CharacterStats>().currentExp;
        level = player.GetComponent<CharacterStats>().currentLevel;
        health = player.GetComponent<HealthManager>().currentHealth;
        fury = player.GetComponent<FuryManager>().currentFury;
 
        // Position is stored as a plain x, y, z float array.
        position = new float [3];
        position[0] = player.transform.position.x;
        position[1] = player.transform.position.y;
        position[2] = player.transform.position.z;
    }
    
}
