/*
 * Works like the GameAction row but for a GameCondition. It stores the condition and shows its
 * named sprite, or CORE's empty icon when IconName is null or empty, then labels the row with the
 * condition's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;
using UnityEngine.EventSystems;
public class ListObjectGameConditionUI : ListObjectBaseUI
{
    public GameCondition CurrentCondition;
    [SerializeField] Image ActionIcon;

    public void SetInfo(GameCondition condition, Action<ListObjectBaseUI> onSelect)
    {
        CurrentCondition = condition;
        ActionIcon.sprite = string.IsNullOrEmpty(condition.IconName) ? CORE.Instance.EmptyIcon : ResourcesLoader.Instance.GetSprite(condition.IconName);
        SetInfo(CurrentCondition.Name, onSelect);
    }
}
