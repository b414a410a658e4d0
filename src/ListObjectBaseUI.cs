/*
 * A labelled list row that reports selection through a callback and shows a hover object while it
 * is selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;
using UnityEngine.EventSystems;
public class ListObjectBaseUI : CustomDisplayUI
{

    [SerializeField] public TextMeshProUGUI Label;
    [SerializeField] protected GameObject HoverObject;

    protected Action<ListObjectBaseUI> OnSelect;
    public virtual void SetInfo(string text, Action<ListObjectBaseUI> onSelect)
    {
        Label.text = text;
        OnSelect = onSelect;
    }
    /// <summary>
    /// Base selection runs first, then the owner is called with this row, which is how
    /// ListSlotBaseUI learns which row was chosen.
    /// </summary>
    public override void Select()
    {
        base.Select();
        OnSelect?.Invoke(this);
    }
    public override void SetSelected()
    {
        base.SetSelected();
        HoverObject.SetActive(true);
    }
    public override void SetDeselected()
    {
        base.SetDeselected();
        HoverObject.SetActive(false);
    }
}
