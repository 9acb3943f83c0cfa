using UnityEngine;

/// <summary>
/// Item asset with an icon and a title, given as quest rewards and enemy loot.
/// </summary>
[CreateAssetMenu(fileName = "New Item", menuName = "Item")]

public class Item : ScriptableObject
{
    [SerializeField] private Sprite icon;
    [SerializeField] private string title;

    public Sprite MyIcon
    {
        get { return icon; }
    }

    public string MyTitle
    {
        get { return title; }
    }
}
