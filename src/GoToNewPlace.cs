using UnityEngine;

public class GoToNewPlace : MonoBehaviour
{
    public string newSceneName = "";
    private GameObject[] enemies;
    private DataStore dataStore;
    public string goToPlaceName; // Para definir a qué posición debe ir el personaje en la escena destino

    private void Start()
    {
        dataStore = GameObject.FindObjectOfType<DataStore>();
    }
    
    /// <summary>
    /// Stops every "Enemy"-tagged object before leaving; each needs an EnemyController.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            //Detiene a todos los enemigos

            enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject e in enemies)
            {
                e.GetComponent<EnemyController>().StopMoving();
            }

            // Evita que vuelvan a instanciar enemigos en esa escena cuando va
            if (dataStore != null)
            {
                // dataStore is null when none was found in Start, and then the flag is left as it
                // is.
                dataStore.firstTimeScene = false;
            }

            //Cambia a la nueva escena
            PlayerController.MyInstance.MyNextPlaceName = goToPlaceName; // Le dice dónde continuar desde el punto de retorno
            // The place name is handed to the player before the load so the destination scene can
            // position it.
            LevelChanger.MyInstance.ChangeScene(newSceneName);
        }
    }

}
