/*
 * Game action that picks at random a custom game scene whose Tags contain the given tag and hands
 * it to ScenarioPlayer.Instance.SetScene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

public class GASetRandomScene : GameAction {

    public override string Name {
        get {
            return "Set Random Scene";
        }
    }
    public override string DisplayName {
        get {
            return Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)");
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
            l.Add("From Tag");
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        List<GameScene> l = ResourcesLoader.Instance.CustomGameScenes.Values.ToList().FindAll(x => x.Tags.Contains(values[0]));
        // With no tagged scene nothing changes. Otherwise each of n matches is chosen with chance
        // 1/n, since Random.Range excludes l.Count.
        if (l == null || l.Count == 0) {
            return;
        }
        ScenarioPlayer.Instance.SetScene(l[Random.Range(0, l.Count)]);
    }
}
