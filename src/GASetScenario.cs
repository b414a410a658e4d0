/*
 * Game action that shows, through ScenarioPlayer, a scenario named by its parameter. The scenario
 * is looked up with ResourcesLoader.Instance.GetScenario each time the action runs.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GASetScenario : GameAction {

    public override string Name {
        get {
            return "Set Scenario";
        }
    }
    public override string DisplayName {
        get {
            return Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)");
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
            l.Add("Scenario Name");
            return l;
        }
    }

    public override List<System.Action<System.Action>> PickButtonActions {
        get {
            List<System.Action<System.Action>> l = new List<System.Action<System.Action>>();
            l.Add((onComplete) => {
                // The scenario picker writes the chosen scenario's Name into slot 0, adding that
                // slot first if ParamValues is empty. A null pick stores an empty name, and
                // onComplete is invoked after the value is set.
                PickCustomScenarioUI.Instance.Show((scenario) => {
                    if (ParamValues.Count == 0) {
                        ParamValues.Add("");
                    }
                    ParamValues[0] = scenario == null ? "" : scenario.Name;
                    onComplete?.Invoke();

                }, "Pick a custom scenario:");
            });
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        // Only the name is saved, so the scenario is resolved again on every execution.
        ScenarioPlayer.Instance.Show(ResourcesLoader.Instance.GetScenario(values[0]));

    }
}
