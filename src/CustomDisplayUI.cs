/*
 * Base for clickable tiles that stand for one picked item. A click calls the virtual Select, and
 * subclasses override it to report the tile to their own picker. SetSelected and SetDeselected
 * tint the image to show the highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomDisplayUI : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// Name always goes through the virtual GetName, so each subclass decides what the tile
    /// reports.
    /// </summary>
    public string Name { get { return GetName(); } }

    public Image DisplayImage;

    public virtual string GetName()
    {
        return "";
    }

    public virtual void SetSelected()
    {
        DisplayImage.color = Color.yellow;
    }

    public virtual void SetDeselected()
    {
        DisplayImage.color = Color.white;
    }

    public virtual void Select()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Select();
    }
}
