/*
 * Lets an enemy persist across scene loads only when DataStore says the scene is being entered for
 * the first time.
 */
using UnityEngine;

public class EnemyDontDestroyOnLoad : MonoBehaviour
{
    public bool enemyCreated = false;
    private GameObject DataStore;
    DataStore dataStore;

    void Start()
    {
        DataStore = GameObject.FindWithTag("DataStore");
        dataStore = DataStore.GetComponent<DataStore>();
        // Unless enemyCreated is set beforehand, firstTimeScene decides: enemies made on a first
        // visit persist, and copies made on a return visit are removed.
        if (!enemyCreated && dataStore.firstTimeScene)
        {
            DontDestroyOnLoad(transform.gameObject);
            enemyCreated = true;
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }
}
