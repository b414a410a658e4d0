/*
 * Edits the parameter values of one GameCondition as a column of text rows. Show builds one row
 * per expected parameter, fills each from any stored value, and wires a pick button where the
 * condition supplies one. Update cycles focus with Tab, confirms with Enter and hides with Escape.
 * Confirm rebuilds ParamValues from the rows in child order and hands the condition to the
 * callback. The condition is changed in place, so a caller holding the same reference sees the new
 * values too.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameConditionEditorUI : InternalEditorBase
{
    public static GameConditionEditorUI Instance;

    GameCondition CurrentGameCondition;

    Action<GameCondition> OnComplete;

    public Transform ParameterContainer;

    public TextMeshProUGUI Title;

    void Awake()
    {
        Instance = this;

        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (ParameterContainer.childCount == 0)
                return;

            // With no field selected, Tab goes to the first.
            int childIndex = -1;

            if (EventSystem.current.currentSelectedGameObject?.GetComponent<TMP_InputField>() != null)
            {
                // The selected field's parent is treated as a row under ParameterContainer, so its
                // sibling index is the row number.
                childIndex = EventSystem.current.currentSelectedGameObject.transform.parent.GetSiblingIndex();
            }

            childIndex++;

            // Wraps past the last row: with two rows and the second focused, index 1 becomes 2 and
            // then 0.
            if (childIndex >= ParameterContainer.childCount)
            {
                childIndex = 0;
            }

            ParameterContainer.GetChild(childIndex).GetComponent<InputPickableListObjectUI>().InputField.Select();
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            Confirm();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
        }
    }

    public void Show(GameCondition condition, Action<GameCondition> onComplete)
    {
        Title.text = condition.DisplayName;

        // Stored before building rows because the pick callbacks read CurrentGameCondition later,
        // when a button is pressed.
        CurrentGameCondition = condition;

        //Set on complete delegate
        OnComplete = onComplete;

        Show();

        CORE.ClearContainer(ParameterContainer);

        for (int i = 0; i < CurrentGameCondition.ExpectingParams.Count; i++)
        {
            InputPickableListObjectUI paramObj = ResourcesLoader.Instance.GetRecycledObject("InputPickableListObjectUI").GetComponent<InputPickableListObjectUI>();

            paramObj.transform.SetParent(ParameterContainer, false);

            paramObj.transform.localScale = Vector3.one;

            paramObj.transform.position = Vector3.zero;

            // When fewer values are stored than parameters expected, the remaining rows start
            // empty.
            paramObj.InputField.text = CurrentGameCondition.ParamValues.Count > i ? CurrentGameCondition.ParamValues[i] : "";

            if (CurrentGameCondition.PickButtonActions.Count > i)
            {
                // A per-iteration copy, so each closure keeps its own index instead of the shared
                // loop variable's final value.
                int paramIndex = i;

                paramObj.SetInfo(CurrentGameCondition.ExpectingParams[i], (obj) =>
                {
                    paramObj.InputField.Select();
                }, () =>
                {
                    // After picking, the callback reloads this row from ParamValues, so the field
                    // shows whatever that list holds at paramIndex at that moment.
                    CurrentGameCondition.PickButtonActions[paramIndex].Invoke(() =>
                    {
                        paramObj.InputField.text = CurrentGameCondition.ParamValues.Count > paramIndex ? CurrentGameCondition.ParamValues[paramIndex] : "";
                    });
                });
            }
            else
            {
                paramObj.SetInfo(CurrentGameCondition.ExpectingParams[i], (obj) =>
                {
                    paramObj.InputField.Select();
                }, null);
            }
        }
    }

    public override void Confirm()
    {
        // Clearing first means row i becomes value i, and stored values beyond the row count are
        // dropped.
        CurrentGameCondition.ParamValues.Clear();

        for (int i = 0; i < ParameterContainer.childCount; i++)
        {
            CurrentGameCondition.ParamValues.Add(ParameterContainer.GetChild(i).GetComponent<InputPickableListObjectUI>().InputField.text);
        }

        // The callback runs before base.Confirm, with ParamValues already updated.
        OnComplete?.Invoke(CurrentGameCondition);

        base.Confirm();
    }
}
