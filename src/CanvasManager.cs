/*
 * Shows or hides a set of canvases each time LevelChanger raises OnSceneChanged. All of them are
 * hidden while the active scene is named Battle, and in any other scene the inactive ones are
 * turned back on. The handler is added in OnEnable and removed in both OnDisable and OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasManager : MonoBehaviour
{
    private CanvasManager instance;
    [SerializeField] private GameObject[] canvas;

    public CanvasManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CanvasManager>();
            }
            return instance;
        }
    }

    private void OnSceneChanged()
    {
        foreach (GameObject item in canvas)
        {
            // In the "Battle" scene, all canvases are hidden; in any other scene, inactive ones
            // are shown again.
            if (!SceneManager.GetActiveScene().name.Equals("Battle"))
            {
                if (!item.activeInHierarchy)
                {
                    item.SetActive(true);
                }
            }
            else
            {
                item.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        // A LevelChanger must be found in the scene when this component is enabled, or MyInstance
        // is null here.
        LevelChanger.MyInstance.OnSceneChanged += OnSceneChanged;
    }

    private void OnDisable()
    {
        LevelChanger.MyInstance.OnSceneChanged -= OnSceneChanged;
    }

    private void OnDestroy()
    {
        LevelChanger.MyInstance.OnSceneChanged -= OnSceneChanged;
    }

}
