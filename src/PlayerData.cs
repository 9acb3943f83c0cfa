using UnityEngine;

/// <summary>
/// Save snapshot of the current player, taken from the scene when constructed.
/// </summary>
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
        GameObject tPlayer = PlayerController.MyInstance.gameObject;

        exp = tPlayer.GetComponent<CharacterStats>().currentExp;
        level = tPlayer.GetComponent<CharacterStats>().currentLevel;
        health = tPlayer.GetComponent<HealthManager>().currentHealth;
        fury = tPlayer.GetComponent<FuryManager>().currentFury;
 
        // Position is stored as a float array of x, y and z for serialization.
        position = new float [3];
        position[0] = tPlayer.transform.position.x;
        position[1] = tPlayer.transform.position.y;
        position[2] = tPlayer.transform.position.z;
    }
    
}
