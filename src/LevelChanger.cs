/*
 * Runs scene changes through a fade animation on this object's Animator. ChangeScene or
 * ChangeToLastScene stores the target name and sets the FadeOut parameter. OnFadeComplete stops
 * the current scene's music, halts world enemies or passes control to the battle changer, and then
 * loads the target. OnFadeStart raises OnSceneChanged and, depending on the active scene, starts
 * music, lets the player move or loads settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class LevelChanger : MonoBehaviour
{

    private static LevelChanger instance;

    public Animator animator;
    public string newLevelName;
    /// <summary>
    /// Name of the scene that was active before the latest load; ChangeToLastScene returns to it.
    /// </summary>
    private string lastSceneName;

    
    private GameObject[] enemies;

    public UnityAction OnSceneChanged;

    public static LevelChanger MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LevelChanger>();
            }

            return instance;
        }
    }

    public void Start()
    {
        // Set here as well, so ChangeToLastScene has a target before any fade has completed.
        lastSceneName = SceneManager.GetActiveScene().name;
    }

    public void OnFadeComplete()
    {
        if(SceneManager.GetActiveScene().name == "World") 
        {
            if (SFXManager.MyInstance.sounds["worldMusic"].isPlaying) 
            {
                SFXManager.MyInstance.sounds["worldMusic"].Stop();
            }

            // Enemies tagged EnemyInBattle are not in this search, so only enemies still tagged
            // Enemy are halted.
            enemies = GameObject.FindGameObjectsWithTag("Enemy");

            foreach(var enemy in enemies)
            {
                enemy.GetComponent<EnemyController>().StopMoving();
            }
            
            PlayerController.MyInstance.CompleteInmunityTimeCounter();

        }
        else if (SceneManager.GetActiveScene().name == "Battle") 
        {

            if (SFXManager.MyInstance.sounds["fight_1"].isPlaying)
            {
                SFXManager.MyInstance.sounds["fight_1"].Stop();
            }

            // Animation events reach only this object, so the battle's own changer is handed the
            // fade's end.
            FindObjectOfType<BattleLevelChanger>().gameObject.SendMessage("OnFadeComplete");

        }
        // Reset so FadeOut is true only while a scene change is pending.
        animator.SetBool("FadeOut", false);
        // Recorded before the load, so it holds the name of the scene being left.
        lastSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(newLevelName);
    }

    public void OnFadeStart()
    {
        if(OnSceneChanged != null)
        {
            OnSceneChanged();
        }
        if (SceneManager.GetActiveScene().name == "World") 
        {
             SFXManager.MyInstance.sounds["worldMusic"].Play();
             PlayerController.MyInstance.ContinueMoving();
        }
        else if (SceneManager.GetActiveScene().name == "Settings") 
        {   
            // Settings are written first when no settings file exists, so the load that follows
            // has one to read.
            if (!SaveSystem.SettingsPathExists())
            {
                SaveManager.MyInstance.SaveSettings();
            }
            SaveManager.MyInstance.LoadSettings();
            
        }
        else if (SceneManager.GetActiveScene().name == "Menu") 
        {
            SaveManager.MyInstance.LoadSettings();
        }
        else if (SceneManager.GetActiveScene().name == "Battle") 
        {
             SFXManager.MyInstance.sounds["fight_1"].Play();
        }
    }

    public void ChangeScene(string sceneName)
    {
        newLevelName = sceneName;
        // Example: ChangeScene("Battle") stores Battle here, the fade plays, and OnFadeComplete
        // then loads Battle.
        gameObject.GetComponent<Animator>().SetBool("FadeOut", true);
    }

    public void ChangeToLastScene()
    {
        newLevelName = lastSceneName;
        gameObject.GetComponent<Animator>().SetBool("FadeOut", true);
        
    }
}
