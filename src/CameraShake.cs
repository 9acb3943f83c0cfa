/*
 * Jitters this object around the spot it held when a shake began, for a given time and strength,
 * then puts it back. MyInstance finds the scene copy on demand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private static CameraShake instance;

    public static CameraShake MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraShake>();
            }

            return instance;
        }
    }

    private IEnumerator ShakeCoroutine(float duration, float magnitude)
    {
        Vector3 originalPos = transform.position;

        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            // A fresh offset of up to ±magnitude is picked on each axis every frame, measured from
            // the saved start, so offsets never pile up.
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;

            transform.localPosition = new Vector3(x + originalPos.x, y
            + originalPos.y, originalPos.z);

            elapsed += Time.deltaTime;

            yield return null;
        }

        // The saved position is restored once elapsed reaches duration. A duration of zero or less
        // skips the loop and restores at once.
        transform.position = originalPos;
    }

    public void Shake(float duration, float magnitude)
    {
        StartCoroutine(ShakeCoroutine(duration, magnitude));
    }
}
