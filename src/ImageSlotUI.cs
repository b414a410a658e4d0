/*
 * Clicking this slot opens the shared image picker with a title, and whatever sprite the picker
 * hands back replaces the displayed image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ImageSlotUI : MonoBehaviour,IPointerClickHandler
{
    public Image CurrentDisplayImage;
    public void Activate()
    {
        PickCustomImageUI.Instance.Show(
            (Sprite sprite)=>
            {
                CurrentDisplayImage.sprite=sprite;
            },"Pick a custom image:"
        );
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Activate();
    }
}
