/*
 * Game action that takes no parameters and asks HandUI.LastInstance to destroy its hand. Card
 * stashes are not touched.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GAClearHand : GameAction {

    public override string Name {
        get {
            return "Clear Hand";
        }
    }
    public override string DisplayName {
        get {
            return Name;
        }
    }
    public override string IconName {
        get {
            return "broom";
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
        HandUI.LastInstance.DestroyHand();

    }
}
