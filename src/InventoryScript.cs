using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene singleton for the player's bag; its text lists the titles of the items held, one a line.
/// </summary>
public class InventoryScript : MonoBehaviour
{
    private static InventoryScript instance;

    private List<Item> items = new List<Item>();

    [SerializeField] private Text bagText;

    public static InventoryScript MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<InventoryScript>();
            }

            return instance;
        }
    }

    public void AddItem(Item item)
    {
        items.Add(item);

        string text = "";
        for (int i = 0; i < items.Count; i++)
        {
            if (i > 0)
            {
                text += "\n";
            }
            text += items[i].MyTitle;
        }
        bagText.text = text;
    }
}
