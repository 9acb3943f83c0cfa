using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    void Update()
    {
        // Finds the Player tag every frame and snaps to it exactly, with no smoothing; a fallen
        // (inactive) player is not found, so it stays where it is.
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            transform.position = player.transform.position;
        }
    }
}
