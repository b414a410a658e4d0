/*
 * Game action that takes no parameters and calls ScenarioPlayer.Instance.Win. Its display name is
 * just "Win Game".
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GAWin : GameAction {

    public override string Name {
        get {
            return "Win Game";
        }
    }
    public override string DisplayName {
        get {
            return Name;
        }
    }
    public override string IconName {
        get {
            return "trophy";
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

        ScenarioPlayer.Instance.Win();

    }

}
