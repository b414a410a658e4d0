/*
 * Displays a game event's name in a list tile and reports the tile to the event picker when it is
 * clicked.
 */
using TMPro;
using UnityEngine;

public class CustomGameEventDisplayUI : CustomDisplayUI
{
    public GameEvent CurrentEvent;
    public TextMeshProUGUI Label;

    public override string GetName()
    {
        return CurrentEvent.Name;
    }

    public void SetInfo(GameEvent gameEvent)
    {
        CurrentEvent = gameEvent;

        // A null event shows "Empty" instead of a name.
        Label.text = CurrentEvent == null ? "Empty" : gameEvent.Name;
    }

    public override void Select()
    {
        PickEventWindowUI.Instance.Select(this);
    }
}
