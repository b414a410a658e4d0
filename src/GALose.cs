/*
 * Game action that takes no parameters and calls ScenarioPlayer.Instance.Lose. Its display name is
 * just "Lose Game".
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GALose : GameAction {

    public override string Name {
        get {
            return "Lose Game";
        }
    }
    public override string DisplayName {
        get {
            return Name;
        }
    }
    public override string IconName {
        get {
            return "skull-crossed-bones";
        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        ScenarioPlayer.Instance.Lose();

    }
}
