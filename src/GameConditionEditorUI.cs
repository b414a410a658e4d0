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

    public void Show(GameCondition condition, Action<GameCondition> onComplete)
    {
        Title.text = condition.DisplayName;

        CurrentGameCondition = condition;

        //Set on complete delegate
        OnComplete = onComplete;

        Show();

        CORE.ClearContainer(ParameterContainer);

        for (int ii = 0; ii < CurrentGameCondition.ExpectingParams.Count; ii++)
        {
            InputPickableListObjectUI paramObj = ResourcesLoader.Instance.GetRecycledObject("InputPickableListObjectUI").GetComponent<InputPickableListObjectUI>();

            paramObj.transform.SetParent(ParameterContainer, false);

            paramObj.transform.localScale = Vector3.one;

            paramObj.transform.position = Vector3.zero;

            paramObj.InputField.text = CurrentGameCondition.ParamValues.Count > ii ? CurrentGameCondition.ParamValues[ii] : "";

            if (CurrentGameCondition.PickButtonActions.Count > ii)
            {
                int finalI = ii;

                paramObj.SetInfo(CurrentGameCondition.ExpectingParams[ii], (obj) =>
                {
                    paramObj.InputField.Select();
                }, () =>
                {
                    CurrentGameCondition.PickButtonActions[finalI].Invoke(() =>
                    {
                        paramObj.InputField.text = CurrentGameCondition.ParamValues.Count > finalI ? CurrentGameCondition.ParamValues[finalI] : "";
                    });
                });
            }
            else
            {
                paramObj.SetInfo(CurrentGameCondition.ExpectingParams[ii], (obj) =>
                {
                    paramObj.InputField.Select();
                }, null);
            }
        }
    }

    public override void Confirm()
    {
        CurrentGameCondition.ParamValues.Clear();

        for (int ii = 0; ii < ParameterContainer.childCount; ii++)
        {
            CurrentGameCondition.ParamValues.Add(ParameterContainer.GetChild(ii).GetComponent<InputPickableListObjectUI>().InputField.text);
        }

        OnComplete?.Invoke(CurrentGameCondition);

        base.Confirm();
    }
}
