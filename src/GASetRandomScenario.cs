/*
 * Game action that picks at random a custom scenario whose Tags contain the given tag and shows it
 * through ScenarioPlayer.Instance.Show.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

public class GASetRandomScenario : GameAction {

    public override string Name {
        get {
            return "Set Random Scenario";
        }
    }
    public override string DisplayName {
        get {
            return Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)");
        }
    }
    public override string IconName {
        get {
            return "journey";
        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("From Tag");
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        List<Scenario> l = ResourcesLoader.Instance.CustomScenarios.Values.ToList().FindAll(x => x.Tags.Contains(values[0]));
        // With no tagged scenario nothing changes. Otherwise each of n matches is chosen with
        // chance 1/n, since Random.Range excludes l.Count.
        if (l == null || l.Count == 0) {
            return;
        }
        ScenarioPlayer.Instance.Show(l[Random.Range(0, l.Count)]);
    }
}
