/*
 * Game action that draws one card, picked at random from the cards in a named stash that carry a
 * given tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class GADrawRandomCardFromStashTag : GameAction 
{
    public override string Name
    {
        get
        {
            return "Draw Random Tag From Stash";
        }
    }
    public override string DisplayName { get => Name + " Tag:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)") + " Stash:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Name)"); }

    public override List<string> ExpectingParams => new() { "Tag","Stash Name" };
    public override string IconName => "expense";

    public override void Execute(List<string> values)
    {
        base.Execute(values);

        if (ParamValues.Count < 2) return;
        // A missing stash is created as an empty list, so the lookup below cannot throw; the
        // action then finds no match and returns.
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[1])) ContentPlayer.Instance.CardStashes.Add(values[1], new List<Card>());

        List<Card> cardsInStash = ContentPlayer.Instance.CardStashes[values[1]].FindAll(x => x.Tags.Contains(values[0]));
        if (cardsInStash.Count == 0) return;
        // Unity's integer Random.Range excludes its upper bound, so with 3 matches the index is 0,
        // 1 or 2.
        HandUI.LastInstance.DrawCard(cardsInStash[Random.Range(0, cardsInStash.Count)]);
    }
}
