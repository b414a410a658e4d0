/*
 * A list row with an input field and an optional pick button, whose action replaces the row's
 * selection behaviour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
using TMPro;
public class InputPickableListObjectUI : ListObjectBaseUI
{

    public TMP_InputField InputField;
    [SerializeField] Button PickButton;
    Action OnPickButton;

    public void SetInfo(string text,Action<ListObjectBaseUI> onSelect = null, Action pickButtonAction = null)
    {
        Label.text = text;
        OnSelect = onSelect;
        OnPickButton = pickButtonAction;
        PickButton.gameObject.SetActive(pickButtonAction!=null);
    }
    /// <summary>
    /// Only the pick action runs here; neither the stored OnSelect nor the base Select is invoked.
    /// </summary>
    public override void Select()
    {
        OnPickButton?.Invoke();
    }
}
