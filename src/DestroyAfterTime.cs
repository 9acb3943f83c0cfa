/*
 * Counts timeToDestroy down each frame and destroys its object once it reaches zero. A start value
 * of zero or less destroys it on the first Update.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float timeToDestroy;

    void Update()
    {
        timeToDestroy -= Time.deltaTime;
        if (timeToDestroy <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
