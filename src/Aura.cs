/*
 * Keeps this object at a fixed offset from whichever player graphic is selected. Start records the
 * offset from the first graphic, and UpdatePosition reapplies it to the graphic at the given
 * index.
 */
using UnityEngine;

public class Aura: MonoBehaviour
{
    private static Aura instance;

    [SerializeField] private GameObject[] playerGraphics;

    private Vector3 offset;

    public static Aura MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Aura>();
            }

            return instance;
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        // Example: a graphic at (2,0,0) and this object at (1,0,0) give offset (1,0,0), so a
        // graphic at (5,0,0) later puts it at (4,0,0).
        offset = playerGraphics[0].transform.position - this.transform.position;
    }

    public void UpdatePosition(int index)
    {
        this.transform.position = playerGraphics[index].GetComponent<Transform>().position - offset;
    }
}
