/*
 * Game action that adds an integer amount to a named session stat held by ContentPlayer. Its one
 * picker button lets the editor choose the stat; the amount is the second parameter.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GAAddStat : GameAction {

    public override string Name {
        get {
            return "Add Stat";
        }
    }

    public override string DisplayName {
        get {
            // Both parameters must exist before either is shown: ["Gold","5"] gives "Add Stat Gold
            // | 5", while a single entry shows just "Add Stat ".
            return Name + " " + (ParamValues.Count > 1 ? ParamValues[0] + " | " + ParamValues[1] : "");
        }
    }

    public override string IconName {
        get {
            return "coins (1)";
        }
    }

    public override List<System.Action<System.Action>> PickButtonActions {
        get {
            List<System.Action<System.Action>> l = new List<System.Action<System.Action>>();

            l.Add((onComplete) => {
                PickCustomStatWindowUI.Instance.Show((stat) => {
                    if (ParamValues.Count == 0) {
                        ParamValues.Add("");
                    }
                    ParamValues[0] = stat == null ? "" : stat.Name;
                    onComplete?.Invoke();

                }, "Pick a custom Stat:");
            });

            return l;

        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("Stat");
            l.Add("Amount");
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        // A non-integer amount makes the action do nothing. Otherwise a stat of 10 with amount
        // "-3" becomes 7.
        if (!int.TryParse(values[1], out int amount)) return;
        ContentPlayer.Instance.SetSessionStat(values[0], ContentPlayer.Instance.GetSessionStat(values[0]) +  amount);
    }
}
