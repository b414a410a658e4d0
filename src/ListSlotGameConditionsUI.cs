/*
 * Specializes the editable list for GameCondition rows built from the GameConditionItemUI object.
 * A new condition is first picked, then finalized in the condition editor, and only then added as
 * a row with OnChange raised. ConditionsOutput returns each row's CurrentCondition in child order,
 * so every child must carry ListObjectGameConditionUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
public class ListSlotGameConditionsUI : ListSlotBaseUI
{
    public List<GameCondition> ConditionsOutput
    {
        get
        {
            List<GameCondition> results = new List<GameCondition>();
            for (int i = 0; i < Container.childCount; i++)
            {
                results.Add(Container.GetChild(i).GetComponent<ListObjectGameConditionUI>().CurrentCondition);
            }
            return results;
        }
    }

    public void SetInfo(List<GameCondition> elements, Action onChange = null)
    {
        OnChange = onChange;
        CORE.ClearContainer(Container);
        for (int i = 0; i < elements.Count; i++)
        {
            GenerateElement(elements[i]);
        }
    }
    /// <summary>
    /// Rows come from the GameConditionItemUI object and call Select when they are chosen; the rest
    /// of the setup mirrors the base element setup.
    /// </summary>
    public void GenerateElement(GameCondition element)
    {
        var newObjectUI = ResourcesLoader.Instance.GetRecycledObject("GameConditionItemUI").GetComponent<ListObjectGameConditionUI>();
        newObjectUI.SetInfo(element, Select);
        newObjectUI.transform.SetParent(Container, false);
        newObjectUI.transform.localScale = Vector3.one;
        newObjectUI.transform.position = Vector3.zero;
    }
    public override void CreateNew()
    {
        PickGameConditionWindowUI.Instance.Show((pickedCondition) => {
            GameConditionEditorUI.Instance.Show(pickedCondition, (finalCondition) => {
                GenerateElement(finalCondition);
                OnChange?.Invoke();
            });
        }, "Create a new Game Condition:");
    }

    public override void ModifySelected()
    {
        if (CurrentObjectSelected == null) { return; }
        if (CurrentObjectSelected.GetComponent<ListObjectGameConditionUI>() == null) { return; }
        // Editing keeps the same CurrentCondition on the row; the callback discards the condition
        // it receives and only raises OnChange.
        GameConditionEditorUI.Instance.Show(CurrentObjectSelected.GetComponent<ListObjectGameConditionUI>().CurrentCondition, (condition) => { OnChange?.Invoke(); });
        base.ModifySelected();
    }
}
