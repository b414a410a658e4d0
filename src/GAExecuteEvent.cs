/*
 * Game action that finds a game event by name and runs its start actions when all of its start
 * conditions pass. Its single pick button opens an event picker in the editor and stores the
 * chosen event's name as the first parameter.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GAExecuteEvent : GameAction
{
    public override string Name
    {
        get
        {
            return "Execute Event";
        }
    }
    public override string DisplayName { get => Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : ""); }
    public override string IconName => "card-play";

    public override List<string> ExpectingParams => new() { "Event Name" };
    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((Action onComplete) =>
            {
                PickEventWindowUI.Instance.Show((GameEvent gEvent) =>
                {
                    // The picker can fire before any parameter exists, so an empty slot is added
                    // first; a null pick stores an empty name.
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = gEvent == null ? "" : gEvent.Name;


                    onComplete?.Invoke();
                }, "Pick a Game Event:");
            });

            return list;
        }
    }
    public override void Execute(List<string> values)
    {
        base.Execute(values);

        GameEvent evt = ResourcesLoader.Instance.GetEvent(values[0]);
        // IsValid checks each of the event's start conditions and fails at the first one that does
        // not pass.
        if (evt.IsValid())
           evt.OnStartActions.ForEach(x => x.Execute());
    }
}
