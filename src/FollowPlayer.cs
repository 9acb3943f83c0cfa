using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    void Update()
    {
        // Finds the Player tag every frame and snaps to it exactly, with no smoothing.
        transform.position = GameObject.FindWithTag("Player").transform.position;
    }
}
