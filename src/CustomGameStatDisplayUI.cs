using TMPro;
using UnityEngine;

/// <summary>
/// Displays a game stat in a list tile with its name, icon and text style. A click reports the tile
/// to the stat picker.
/// </summary>
public class CustomGameStatDisplayUI : CustomDisplayUI
{
    public GameStat CurrentStat;
    public TextMeshProUGUI Label;

    public override string GetName()
    {
        return CurrentStat.Name;
    }

    public void SetInfo(GameStat gameStat)
    {
        CurrentStat = gameStat;

        if (CurrentStat != null)
        {
            Label.text = CurrentStat.Name;
            // FontIndex selects from AvailableFonts, so it must be within that list's range.
            Label.font = CORE.Instance.AvailableFonts[CurrentStat.FontIndex]; Label.color = CurrentStat.FontColor;

            DisplayImage.sprite = CurrentStat.Icon;
        }
        else
        {
            // The empty case changes only the text and the icon, so the label keeps its previous
            // font and color.
            Label.text = "Empty";
            DisplayImage.sprite = CORE.Instance.EmptyIcon;
        }
    }

    public override void Select()
    {
        PickCustomStatWindowUI.Instance.Select(this);
    }
}
