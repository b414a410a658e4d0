/*
 * Shows every game condition in CORE's list as a selectable slot. On confirm, it hands a clone of
 * the selected condition to the caller's callback, so the caller can change it without touching
 * the shared entry. Slot clicks route through the base Select, and Reload rebuilds the list from
 * CORE.
 */
using SFB;
using SimpleJSON;
using System;
using TinyJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PickGameConditionWindowUI : PickerBaseUI
{
    public static PickGameConditionWindowUI Instance;
    public System.Action<GameCondition> OnPick;
    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void Show(System.Action<GameCondition> onPick, string title = "Pick a Game Condition:")
    {
        Show(title);
        OnPick = onPick;
        foreach (GameCondition condition in CORE.Instance.GameConditions)
        {
            ListObjectGameConditionUI slot = ResourcesLoader.Instance.GetRecycledObject("GameConditionItemUI").GetComponent<ListObjectGameConditionUI>();
            slot.SetInfo(condition, (ListObjectBaseUI selected) => {
                Select(selected);
            });
            slot.transform.localScale = Vector3.one;
            slot.transform.position = Vector3.zero;
            slot.transform.SetParent(Container, false);
        }

        // With no callback, the list can be browsed but not confirmed.
        ConfirmButton.interactable = OnPick != null;
        RefreshZoomLevel();

    }

    public override void Confirm()
    {
        if (CurrentSelected == null)
        {
            return;
        }
        base.Confirm();
        // The window is already hidden when the callback runs, so the callback can open another
        // window, this one included.
        OnPick?.Invoke((CurrentSelected as ListObjectGameConditionUI).CurrentCondition.Clone());
    }

    /// <summary>
    /// The built-in conditions have no files, so Delete removes nothing.
    /// </summary>
    public override void RemoveSelected() { }

    public override void Reload()
    {
        base.Reload();
        Show(OnPick, Label.text);
    }
}
