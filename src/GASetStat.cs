/*
 * Game action that sets a named session stat to a whole-number value. Its pick button fills the
 * stat name from a custom stat window, while the value is typed as text and parsed only when the
 * action runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GASetStat : GameAction
{
    public override string Name
    {
        get
        {
            return "Set Stat";
        }
    }
    /// <summary>
    /// Both parameters appear in the label only once two exist; with one or none, only the action
    /// name is shown.
    /// </summary>
    public override string DisplayName { get => Name + " " + (ParamValues.Count > 1 ? ParamValues[0] + " | " + ParamValues[1] : ""); }
    public override string IconName => "coins (1)";
    public override List<string> ExpectingParams => new() { "Stat", "Value" };

    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((onComplete) =>
            {
                PickCustomStatWindowUI.Instance.Show((GameStat stat) =>
                {
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = stat == null ? "" : stat.Name;
                    onComplete?.Invoke();
                }, "Pick a custom Stat:");
            });

            return list;
        }
    }

    public override void Execute(List<string> values)
    {
        base.Execute(values);

        // A value that is not a whole number, such as "3.5" or an empty string, makes the action
        // do nothing instead of setting any default.
        if (!int.TryParse(values[1], out int value)) return;
        ContentPlayer.Instance.SetSessionStat(values[0], value);
    }
}
