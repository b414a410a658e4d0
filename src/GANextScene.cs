/*
 * Game action with no parameters that moves the scenario on to the scene named by the current
 * scene's next-scene name, which the resources loader fetches by that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GANextScene : GameAction
{
    public override string Name
    {
        get
        {
            return "Next Scene";
        }
    }
    public override string DisplayName { get => Name; }
    public override string IconName => "play-button";

    public override List<string> ExpectingParams => new();

    public override void Execute(List<string> values)
    {
        base.Execute(values);

        ScenarioPlayer.Instance.SetScene(ResourcesLoader.Instance.GetGameScene(ScenarioPlayer.Instance.CurrentScene.NextSceneName));
    }
}
