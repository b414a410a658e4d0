/*
 * Lists scenarios for the player to choose from. Awake registers the singleton and hides the
 * gallery. Show reveals it, clears Container and adds one display per scenario, and choosing a
 * display opens ScenarioPlayer with that display's scenario. The gallery itself stays active when
 * a scenario opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ScenarioGallery : MonoBehaviour
{
    public static ScenarioGallery Instance;
    public Transform Container;
    void Awake()
    {
        Instance = this;
        this.gameObject.SetActive(false);
    }


    public void Show(List<Scenario> scenarios)
    {
        this.gameObject.SetActive(true);
        CORE.ClearContainer(Container);
        foreach (var scenario in scenarios)
        {
            var newScenarioDisplay = ResourcesLoader.Instance.GetRecycledObject("CustomScenarioDisplayUI").GetComponent<CustomScenarioDisplayUI>();
            newScenarioDisplay.transform.SetParent(Container,false);
            newScenarioDisplay.transform.position = Vector3.zero;
            newScenarioDisplay.transform.localScale = Vector3.one;
            newScenarioDisplay.SetInfo(scenario, (display) => { ScenarioPlayer.Instance.Show(display?.CurrentScenario); });
        }

    }

}
