/*
 * Specializes the editable list for GameAction rows built from the GameActionItemUI object.
 * Creating a row goes through two windows: the picker chooses an action, the editor finalizes it,
 * and only then is the row added and OnChange raised. ActionsOutput returns each row's
 * CurrentAction in child order, so every child must carry ListObjectGameActionUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
public class ListSlotGameActionsUI:ListSlotBaseUI
{
    public List<GameAction> ActionsOutput
    {
        get
        {
            List<GameAction> results = new List<GameAction>();
            for (int i = 0; i < Container.childCount; i++)
            {
                results.Add(Container.GetChild(i).GetComponent<ListObjectGameActionUI>().CurrentAction);
            }
            return results;
        }
    }

    /// <summary>
    /// This overload, not an override, is the one to call for actions; the string SetInfo inherited
    /// from the base would build plain rows.
    /// </summary>
    public void SetInfo(List<GameAction> elements, Action onChange = null)
    {
        OnChange = onChange;
        CORE.ClearContainer(Container);
        for (int i = 0; i < elements.Count; i++)
        {
            GenerateElement(elements[i]);
        }
    }

    public void GenerateElement(GameAction element)
    {
        var newObjectUI = ResourcesLoader.Instance.GetRecycledObject("GameActionItemUI").GetComponent<ListObjectGameActionUI>();
        newObjectUI.SetInfo(element, Select);
        newObjectUI.transform.SetParent(Container, false);
        newObjectUI.transform.localScale = Vector3.one;
        newObjectUI.transform.position = Vector3.zero;
    }

    public override void CreateNew()
    {
        PickGameActionWindowUI.Instance.Show((pickedAction) => {
            GameActionEditorUI.Instance.Show(pickedAction, (finalAction) => {
                GenerateElement(finalAction);
                OnChange?.Invoke();
            });
    }, "Create a new Game Action:");
    }

    public override void ModifySelected()
    {
        if (CurrentObjectSelected == null) { return; }
        if (CurrentObjectSelected.GetComponent<ListObjectGameActionUI>() == null) { return; }
        // The callback ignores the action it receives and only raises OnChange; the row keeps its
        // CurrentAction, and its label and icon are not reset here.
        GameActionEditorUI.Instance.Show(CurrentObjectSelected.GetComponent<ListObjectGameActionUI>().CurrentAction, (action) => { OnChange?.Invoke(); });
        base.ModifySelected();
    }
}
