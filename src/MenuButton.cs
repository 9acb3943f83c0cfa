/*
 * Plays the shared "tick" sound from SFXManager whenever the pointer enters this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuButton : MonoBehaviour, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        SFXManager.MyInstance.sounds["tick"].Play();
    }
}
