/*
 * Shared flags for other scripts: whether the player was defeated and whether a scene is being
 * entered for the first time.
 */
using UnityEngine;

public class DataStore : MonoBehaviour
{
    public bool playerDefeated = false;
    public static Transform DamagePopup;

    public bool firstTimeScene = true;
}
