/*
 * Game action that sets ScenarioPlayer's scene to one named by its parameter. The scene is looked
 * up with ResourcesLoader.Instance.GetGameScene each time the action runs.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GASetScene : GameAction {

    public override string Name {
        get {
            return "Set Scene";
        }
    }
    public override string DisplayName {
        get {
            return Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)");
        }
    }
    public override string IconName {
        get {
            return "play-button";
        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("Scene Name");
            return l;
        }
    }

    public override List<System.Action<System.Action>> PickButtonActions {
        get {
            List<System.Action<System.Action>> l = new List<System.Action<System.Action>>();
            l.Add((onComplete) => {
                // The scene picker writes the chosen scene's Name into slot 0, adding that slot
                // first if ParamValues is empty. A null pick stores an empty name, and onComplete
                // is invoked after the value is set.
                PickCustomSceneUI.Instance.Show((scene) => {
                    if (ParamValues.Count == 0) {
                        ParamValues.Add("");
                    }
                    ParamValues[0] = scene == null ? "" : scene.Name;
                    onComplete?.Invoke();

                }, "Pick a custom scene:");
            });
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        // Only the name is saved, so the scene is resolved again on every execution.
        ScenarioPlayer.Instance.SetScene(ResourcesLoader.Instance.GetGameScene(values[0]));

    }
}
