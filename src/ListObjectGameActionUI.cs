/*
 * A list row bound to a GameAction. It stores the action and shows the action's icon, or CORE's
 * empty icon when IconName is null or empty, then labels the row with the action's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;
using UnityEngine.EventSystems;

public class ListObjectGameActionUI : ListObjectBaseUI {

    public GameAction CurrentAction;
    [SerializeField] Image ActionIcon;

    public void SetInfo(GameAction action,Action<ListObjectBaseUI> onSelect)
    {
        CurrentAction = action;
        ActionIcon.sprite = string.IsNullOrEmpty(action.IconName) ? CORE.Instance.EmptyIcon : ResourcesLoader.Instance.GetSprite(action.IconName);
        SetInfo(CurrentAction.Name, onSelect);
    }
}
