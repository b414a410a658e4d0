/*
 * Lists every loaded custom scenario in a picker, each entry routed back to the shared instance's
 * Select when clicked, and returns the chosen scenario, or null from the empty slot, to a stored
 * callback. New, edited and duplicated scenarios are written as JSON files named after the
 * scenario under ContentPath in the content folder below Application.dataPath. After each write
 * the loader's scenario table is cleared, reloaded from disk and shown again with the same
 * callback and title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class PickCustomScenarioUI : PickerBaseUI
{
    public static PickCustomScenarioUI Instance;
    public Action<Scenario> OnPick;
    void Awake()
    {
        Instance=this;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Browse-only: with no callback no empty slot is added and Confirm is disabled.
    /// </summary>
    public void Show()
    {
        Show(null);
    }
    public void Show(Action<Scenario> onPick,string title="Pick a custom scenario:") 
    {
        // Set before the empty slot is generated, since GenerateEmptySlot returns early when it is
        // null.
        this.OnPick=onPick;
        base.Show(title);
        GenerateEmptySlot();
        foreach (string scenarioName in ResourcesLoader.Instance.CustomScenarios.Keys)
        {
            CustomScenarioDisplayUI scenarioDisplay=ResourcesLoader.Instance.GetRecycledObject("CustomScenarioDisplayUI").GetComponent<CustomScenarioDisplayUI>();
            // Selection goes through the static Instance rather than this, so clicks reach
            // whichever picker object last ran Awake.
            scenarioDisplay.SetInfo(ResourcesLoader.Instance.CustomScenarios[scenarioName],(CustomScenarioDisplayUI display)=>{
                Instance.Select(display);
            });
            scenarioDisplay.transform.localScale=Vector3.one;
            scenarioDisplay.transform.position=Vector3.zero;
            scenarioDisplay.transform.SetParent(Container,false);
        }
        ConfirmButton.interactable=OnPick!=null;
        RefreshZoomLevel();
    }
    public override void GenerateEmptySlot()
    {
        if (OnPick==null)
        {
            return;
        }
        CustomScenarioDisplayUI scenarioDisplay=ResourcesLoader.Instance.GetRecycledObject("CustomScenarioDisplayUI").GetComponent<CustomScenarioDisplayUI>();
        // The empty slot holds a null scenario and selects itself like any other entry.
        scenarioDisplay.SetInfo(null,(CustomScenarioDisplayUI display)=>{
            Instance.Select(display);
        });
        scenarioDisplay.transform.localScale=Vector3.one;
        scenarioDisplay.transform.position=Vector3.zero;
        scenarioDisplay.transform.SetParent(Container,false);
    }
    public override void Confirm()
    {
        // With nothing selected, Confirm returns without closing.
        if (CurrentSelected==null)
        {
            return;
        }
        // Here base.Confirm runs before the callback, the reverse of the scene, event, sound and
        // image pickers.
        base.Confirm();
        OnPick?.Invoke(((CustomScenarioDisplayUI)CurrentSelected).CurrentScenario);
    }
    public override void CreateNew()
    {
        base.CreateNew();
        ScenarioEditor.Instance.Show(null,
        (Scenario scenario)=>
        {
            string json=scenario.ToJSON().ToString();
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+scenario.Name+".json",json);
            Show(OnPick,Label.text);
            Reload();
        }
        );
    }
    public override void DuplicateSelected()
    {
        base.DuplicateSelected();
        if (CurrentSelected==null)
        {
            return;
        }
        Scenario clonedScenario=((CustomScenarioDisplayUI)CurrentSelected).CurrentScenario.Clone();
        // A second duplicate of the same scenario gets the same name and overwrites the first
        // copy's file.
        clonedScenario.Name="Copy of "+clonedScenario.Name;
        string json=clonedScenario.ToJSON().ToString();
        File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+clonedScenario.Name+".json",json);
        Show(OnPick,Label.text);
        Reload();
    }
    public override void EditSelected()
    {
        base.EditSelected();
        if (CurrentSelected==null)
        {
            return;
        }
        string previousName=((CustomScenarioDisplayUI)CurrentSelected).CurrentScenario.Name;
        // The old name is read before the editor opens so the callback can still find the old file
        // after the scenario is renamed.
        ScenarioEditor.Instance.Show(((CustomScenarioDisplayUI)CurrentSelected).CurrentScenario,
        (Scenario scenario)=>
        {
            string json=scenario.ToJSON().ToString();
            // The new file is written first and the old one is deleted only when the name changed,
            // so a failed write loses nothing and a rename leaves no stale file.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+scenario.Name+".json",json);
            if (previousName!=scenario.Name)
            {
                File.Delete(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+previousName+".json");
            }
            Show(OnPick,Label.text);
            Reload();
        }
        );
    }
    public override void Reload()
    {
        base.Reload();
        // Cleared before reloading so scenarios whose files were removed or renamed disappear from
        // the list.
        ResourcesLoader.Instance.CustomScenarios.Clear();
        ResourcesLoader.Instance.LoadGameScenarios();
        // Label.text is passed back as the title so the rebuilt list keeps the heading it was
        // opened with.
        Show(OnPick,Label.text);
    }
}
