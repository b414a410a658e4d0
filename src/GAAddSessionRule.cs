/*
 * Game action that passes its single parameter, the rule text, to
 * ContentPlayer.Instance.AddSessionRule when executed. Its display name appends that first
 * parameter once one is set.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GAAddSessionRule : GameAction {

    public override string Name {
        get {
            return "Add Session Rule";
        }
    }

    public override string DisplayName {
        get {
            return Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : "");
        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("Session Rule");
            return l;
        }
    }

    public override string IconName {
        get {
            return "notebook (1)";
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        ContentPlayer.Instance.AddSessionRule(values[0]);
    }
}
