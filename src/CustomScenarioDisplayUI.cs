using TMPro;
using UnityEngine;

/// <summary>
/// Displays a scenario in a list tile with its name and icon. Unlike the other tiles, its selection
/// goes to a callback supplied by the caller rather than to a fixed picker.
/// </summary>
public class CustomScenarioDisplayUI : CustomDisplayUI
{
    public Scenario CurrentScenario;
    public TextMeshProUGUI Label;

    System.Action<CustomScenarioDisplayUI> OnSelect;

    public override string GetName()
    {
        return CurrentScenario.Name;
    }

    public void SetInfo(Scenario scenario, System.Action<CustomScenarioDisplayUI> onSelect)
    {
        // The callback is replaced on every SetInfo, so a reused tile reports to its latest owner.
        OnSelect = onSelect;
        CurrentScenario = scenario;

        Label.text = scenario == null ? "Empty" : scenario.Name;
        DisplayImage.sprite = scenario == null ? CORE.Instance.EmptyIcon : scenario.Icon;
    }

    public override void Select()
    {
        // Selecting does nothing when no callback was given.
        OnSelect?.Invoke(this);
    }
}
