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
                childIndex = EventSystem.current.currentSelectedGameObject.transform.parent.GetSiblingIndex();
            }

            childIndex++;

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

        CurrentGameAction = action;

        //Set on complete delegate
        OnComplete = onComplete;

        Show();

        CORE.ClearContainer(ParameterContainer);

        for (int ii = 0; ii < CurrentGameAction.ExpectingParams.Count; ii++)
        {
            InputPickableListObjectUI paramObj = ResourcesLoader.Instance.GetRecycledObject("InputPickableListObjectUI").GetComponent<InputPickableListObjectUI>();

            paramObj.transform.SetParent(ParameterContainer, false);

            paramObj.transform.localScale = Vector3.one;

            paramObj.transform.position = Vector3.zero;

            paramObj.InputField.text = CurrentGameAction.ParamValues.Count > ii ? CurrentGameAction.ParamValues[ii] : "";

            if (CurrentGameAction.PickButtonActions.Count > ii)
            {
                int finalI = ii;

                paramObj.SetInfo(CurrentGameAction.ExpectingParams[ii], (obj) =>
                {
                    paramObj.InputField.Select();
                }, () =>
                {
                    CurrentGameAction.PickButtonActions[finalI].Invoke(() =>
                    {
                        paramObj.InputField.text = CurrentGameAction.ParamValues.Count > finalI ? CurrentGameAction.ParamValues[finalI] : "";
                    });
                });
            }
            else
            {
                paramObj.SetInfo(CurrentGameAction.ExpectingParams[ii], (obj) =>
                {
                    paramObj.InputField.Select();
                }, null);
            }
        }
    }

    public override void Confirm()
    {
        CurrentGameAction.ParamValues.Clear();

        for (int ii = 0; ii < ParameterContainer.childCount; ii++)
        {
            CurrentGameAction.ParamValues.Add(ParameterContainer.GetChild(ii).GetComponent<InputPickableListObjectUI>().InputField.text);
        }

        OnComplete?.Invoke(CurrentGameAction);

        base.Confirm();
    }
}
