/*
 * One reward entry in the quest details panel. Setup stores an item and shows its icon and title.
 * Hovering the entry shows the item's tooltip through UIManager, and leaving it hides the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class QuestReward : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [SerializeField] private Image image;
    [SerializeField] private Text title;
    private Item item;
    public Image MyImage 
    { 
        get { return image; } 
        set { image = value; } 
    }
    public Text MyTitle 
    { 
        get { return title; } 
        set { title = value; } 
    }
    public Item MyItem 
    { 
        get { return item; } 
        set { item = value; } 
    }

    public void Setup(Item item)
    {
        this.item = item;
        image.sprite = item.MyIcon;
        title.text = item.MyTitle;
    }

    /// <summary>
    /// Uses MyItem, so Setup must run first or the tooltip has no item to show.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        UIManager.MyInstance.ShowTooltip(new Vector2(0, 1), transform.position, MyItem);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        UIManager.MyInstance.HideTooltip();
    }
}
