/*
 * Arrival point in a scene: if the player's next place name matches placeName, Setup moves the
 * player here, centers the camera on it while keeping the camera's depth, and sets the player's
 * facing.
 */
using UnityEngine;

public class SpawnZone : MonoBehaviour
{
    public string placeName;
    public Vector2 facingDirection = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        Setup();
    }

    public void Setup()
    {
        if (PlayerController.MyInstance.MyNextPlaceName.Equals(placeName))
        {
            PlayerController.MyInstance.transform.position = transform.position;
            CameraFollow.MyInstance.SetCameraPosition(new Vector3(transform.position.x, transform.position.y, CameraFollow.MyInstance.GetCameraPosition().z));
            PlayerController.MyInstance.MyLastMovement = facingDirection;
        }
    }
}
