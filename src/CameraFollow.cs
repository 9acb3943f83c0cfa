/*
 * Keeps the camera trailing a target on the X and Y axes while keeping its own Z depth. Start
 * snaps straight to the target, and Update then eases toward it each frame. MyInstance finds the
 * scene copy on demand.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MonoBehaviour
{
    public GameObject followTarget;
    [SerializeField]
    private float cameraSpeed = 4f;
    /// <summary>
    /// Filled by the first MyInstance lookup or by Start, whichever runs first.
    /// </summary>
    private static CameraFollow instance;
    [SerializeField]
    private Vector3 targetPosition;

    public static CameraFollow MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraFollow>();
            }

            return instance;
        }
    }

    private void Start()
    {
        // The camera's own Z is reused so it stays at its depth in front of the scene.
        targetPosition = new
        Vector3(followTarget.transform.position.x,
        followTarget.transform.position.y,
        transform.position.z);

        transform.position = targetPosition;

        instance = this;
    }

    void Update()
    {
        targetPosition = new
        Vector3(followTarget.transform.position.x,
        followTarget.transform.position.y,
        transform.position.z);

        // Each frame covers a fixed fraction of the remaining gap, so the camera slows as it
        // closes in. For example, 4 × 0.016 ≈ 6.4% per frame at 60 fps.
        transform.position = Vector3.Lerp(transform.position,
        targetPosition, cameraSpeed * Time.deltaTime);
    }

    public void SetCameraPosition(Vector3 pos)
    {
        this.gameObject.transform.position = pos;
    }
    public Vector3 GetCameraPosition()
    {
        return this.gameObject.transform.position;
    }
}
