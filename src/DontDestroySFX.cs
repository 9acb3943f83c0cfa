/*
 * Survives scene loads while SFXManager.MyInstance is not marked IsCreated. Otherwise this copy
 * destroys itself, so a later scene's duplicate is removed.
 */
using UnityEngine;

public class DontDestroySFX : MonoBehaviour
{
    [SerializeField]
    private bool isSFXManager;
    void Start()
    {
        if (!SFXManager.MyInstance.IsCreated)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }
}
