/*
 * Edits a GameEvent's tags, start actions and start conditions, and creates a named event when
 * given null. Each list widget's change callback copies its output back into the event at once.
 * Confirm copies all three lists again before passing the event to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameEventEditor : InternalEditorBase
{
    public static GameEventEditor Instance;

    protected Action<GameEvent> OnComplete;

    protected GameEvent CurrentEvent;

    public ListSlotBaseUI TagList;
    public ListSlotGameActionsUI OnUseActionList;
    public ListSlotGameConditionsUI OnUseConditionList;

    void Awake()
    {
        Instance = this;

        gameObject.SetActive(false);
    }

    public void Show(GameEvent currentEvent, Action<GameEvent> onComplete)
    {
        Show();

        CurrentEvent = currentEvent;

        if (CurrentEvent == null)
        {
            CurrentEvent = new GameEvent();

            // A random suffix from 0 to 9998 is appended, e.g. DefaultName followed by 42; two new
            // events can get the same name.
            CurrentEvent.Name = DefaultName + UnityEngine.Random.Range(0, 9999);
        }

        OnComplete = onComplete;

        NameLabel.text = CurrentEvent.Name;

        // Clear then AddRange replaces the contents of the event's own list rather than assigning
        // a new list.
        TagList.SetInfo(CurrentEvent.Tags, () =>
        {
            CurrentEvent.Tags.Clear();

            CurrentEvent.Tags.AddRange(TagList.Output);
        });

        OnUseActionList.SetInfo(CurrentEvent.OnStartActions, () =>
        {
            CurrentEvent.OnStartActions.Clear();

            CurrentEvent.OnStartActions.AddRange(OnUseActionList.ActionsOutput);
        });

        OnUseConditionList.SetInfo(CurrentEvent.OnStartConditions, () =>
        {
            CurrentEvent.OnStartConditions.Clear();

            CurrentEvent.OnStartConditions.AddRange(OnUseConditionList.ConditionsOutput);
        });
    }

    public override void Confirm()
    {
        // base.Confirm runs before the lists are copied and before the callback fires.
        base.Confirm();

        CurrentEvent.Tags.Clear();

        CurrentEvent.Tags.AddRange(TagList.Output);

        CurrentEvent.OnStartActions.Clear();

        CurrentEvent.OnStartActions.AddRange(OnUseActionList.ActionsOutput);

        CurrentEvent.OnStartConditions.Clear();

        CurrentEvent.OnStartConditions.AddRange(OnUseConditionList.ConditionsOutput);

        OnComplete?.Invoke(CurrentEvent);
    }
}
