/*
 * Game action that sends every card carrying a given tag in a named stash to the hand. It stops
 * without drawing when fewer than two parameters are stored or the stash does not exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class GADrawAllTagFromStashs : GameAction
{
    public override string Name
    {
        get
        {
            return "Draw All Tag From Stash";
        }
    }
    public override string DisplayName { get => Name + " Tag:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)") + " Stash:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Name)"); }
    public override string IconName => "expense";

    public override List<string> ExpectingParams => new() { "Tag","Stash Name" };

    public override void Execute(List<string> values)
    {
        base.Execute(values);

        if (ParamValues.Count < 2) return;
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[1])) return;

        // FindAll builds a new list, so the loop below walks a separate list even if drawing a
        // card changes the stash itself.
        List<Card> tagged = ContentPlayer.Instance.CardStashes[values[1]].FindAll(x => x.Tags.Contains(values[0]));
        if (tagged == null || tagged.Count == 0) return;

        foreach (Card c in tagged)
            HandUI.LastInstance.DrawCard(c);
    }
}
