/*
 * Builds an ID in Awake from squared distance to the origin, object name and sibling index, and
 * logs it.
 */
using UnityEngine;

public class UniqueID : MonoBehaviour
{
    public string ID { get; private set; }

    private void Awake()
    {
        ID = transform.position.sqrMagnitude + " - " + name + transform.GetSiblingIndex();
        Debug.Log("ID for " + name + " is: " + ID);
    }
}
