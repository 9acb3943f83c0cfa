/*
 * Spawns up to maxNumberOfEnemiesSpawned copies of an enemy prefab at this object's position, one
 * every timeToSpawn seconds. Each copy gets a random max health between the prefab's base and base
 * × maxEnemyHealthMultiplier, and is scaled in X and Y by the same ratio. The prefab itself is
 * edited before cloning and its health reset afterwards, and each spawn sets
 * DataStore.firstTimeScene to true.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemy;
    public float timeToSpawn;
    public float timeToSpawnCounter; 

    public float maxEnemyHealthMultiplier = 1.5f;

    private int minEnemyHealth;
    private float maxEnemyHealth;

    public int maxNumberOfEnemiesSpawned = 5;
    private int numberOfEnemiesSpawned = 0;

    public List<GameObject> enemies = new List<GameObject>();

    private GameObject DataStore;
    DataStore dataStore;

    void Start()
    {
        minEnemyHealth = enemy.GetComponent<HealthManager>().maxHealth;
        // For example, base 10 × 1.5 gives 15, used below as the exclusive top of an int Range, so
        // rolls are 10 to 14.
        maxEnemyHealth = minEnemyHealth * maxEnemyHealthMultiplier;
        DataStore = GameObject.FindWithTag("DataStore");
        dataStore = DataStore.GetComponent<DataStore>();
    }

    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainScene") 
        {
            timeToSpawnCounter -= Time.deltaTime;
        }

        // The countdown only runs in MainScene, but once it is below zero this check passes in any
        // scene.
        if (timeToSpawnCounter < 0 && numberOfEnemiesSpawned < maxNumberOfEnemiesSpawned)
        {
            var randomEnemyHealth = Random.Range(minEnemyHealth, (int)maxEnemyHealth);

            enemy.GetComponent<HealthManager>().maxHealth = randomEnemyHealth;

            // Health 14 over base 10 gives scale 1.4 on X and Y; Z keeps the prefab's value.
            var randomEnemyScale = new Vector3((float)randomEnemyHealth / minEnemyHealth, (float)randomEnemyHealth / minEnemyHealth,  enemy.transform.localScale.z);
            enemy.transform.localScale = randomEnemyScale;

            // The list receives the prefab reference; the object returned by Instantiate is not
            // kept.
            enemies.Add(enemy);

            dataStore.firstTimeScene = true;

            Instantiate(enemy, transform.position, transform.rotation);

            timeToSpawnCounter = timeToSpawn;

            // The prefab's health is put back to base after the clone has copied the rolled value.
            // Its scale keeps the last roll.
            enemy.GetComponent<HealthManager>().maxHealth = minEnemyHealth;

            numberOfEnemiesSpawned++;
        }
    }
}
