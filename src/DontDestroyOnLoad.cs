/*
 * Keeps this object alive across scene loads unless the player instance reports IsCreated, in
 * which case this copy destroys itself.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    void Start()
    {
        if (!PlayerController.MyInstance.IsCreated)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }
}
