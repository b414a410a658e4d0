/*
 * Edits the parameter values of one GameAction as a column of text rows. Show builds one row per
 * expected parameter, fills each from any stored value, and wires a pick button where the action
 * supplies one. Update gives Tab cycling between rows, Enter to confirm and Escape to hide.
 * Confirm rebuilds ParamValues from the rows in child order and passes the action to the callback.
 * The action is changed in place, so a caller holding the same reference sees the new values too.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameActionEditorUI : InternalEditorBase
{
    public static GameActionEditorUI Instance;

    GameAction CurrentGameAction;

    Action<GameAction> OnComplete;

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

            // Wraps past the last row: with three rows and the third focused, index 2 becomes 3
            // and then 0.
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

    public void Show(GameAction action, Action<GameAction> onComplete)
    {
        //set title
        Title.text = action.DisplayName;

        // Stored before the rows are built because the pick callbacks read CurrentGameAction
        // later, when a button is pressed.
        CurrentGameAction = action;

        //Set on complete delegate
        OnComplete = onComplete;

        Show();

        CORE.ClearContainer(ParameterContainer);

        for (int i = 0; i < CurrentGameAction.ExpectingParams.Count; i++)
        {
            InputPickableListObjectUI paramObj = ResourcesLoader.Instance.GetRecycledObject("InputPickableListObjectUI").GetComponent<InputPickableListObjectUI>();

            paramObj.transform.SetParent(ParameterContainer, false);

            paramObj.transform.localScale = Vector3.one;

            paramObj.transform.position = Vector3.zero;

            // When fewer values are stored than parameters expected, the remaining rows start
            // empty.
            paramObj.InputField.text = CurrentGameAction.ParamValues.Count > i ? CurrentGameAction.ParamValues[i] : "";

            if (CurrentGameAction.PickButtonActions.Count > i)
            {
                // A per-iteration copy, so each closure keeps its own index instead of the shared
                // loop variable's final value.
                int paramIndex = i;

                paramObj.SetInfo(CurrentGameAction.ExpectingParams[i], (obj) =>
                {
                    paramObj.InputField.Select();
                }, () =>
                {
                    // The pick action gets a callback that reloads this row from ParamValues, so
                    // the field shows whatever that list holds at index paramIndex when the
                    // callback runs.
                    CurrentGameAction.PickButtonActions[paramIndex].Invoke(() =>
                    {
                        paramObj.InputField.text = CurrentGameAction.ParamValues.Count > paramIndex ? CurrentGameAction.ParamValues[paramIndex] : "";
                    });
                });
            }
            else
            {
                paramObj.SetInfo(CurrentGameAction.ExpectingParams[i], (obj) =>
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
        CurrentGameAction.ParamValues.Clear();

        for (int i = 0; i < ParameterContainer.childCount; i++)
        {
            CurrentGameAction.ParamValues.Add(ParameterContainer.GetChild(i).GetComponent<InputPickableListObjectUI>().InputField.text);
        }

        // The callback runs before base.Confirm, so it sees the updated ParamValues first.
        OnComplete?.Invoke(CurrentGameAction);

        base.Confirm();
    }
}
