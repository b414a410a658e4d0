/*
 * Game action that copies every loaded custom card carrying a given tag into a named stash. Its
 * parameters are the tag, then the stash name.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System.Linq;

public class GAStashAllCardsByTag : GameAction {

    public override string Name {
        get {
            return "Stash All Cards Tag";
        }
    }
    public override string DisplayName {
        get {
            return Name + " Tag:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)") + " Stash:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Name)");
        }
    }
    public override string IconName {
        get {
            return "profit";
        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("Tag");
            l.Add("Stash Name");
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        if (ParamValues.Count < 2) {
            return;
        }
        // The stash is created before the tag search, so a tag with no matching cards still leaves
        // an empty stash behind.
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[1])) {
            ContentPlayer.Instance.CardStashes.Add(values[1], new List<Card>());
        }
        List<Card> cards = ResourcesLoader.Instance.CustomCards.Values.ToList().FindAll(x => x.Tags.Contains(values[0]));
        if (cards == null || cards.Count == 0) {
            return;
        }
        foreach (Card card in cards) {
            // Each card is cloned, so stash entries are independent of the definitions. Nothing is
            // deduplicated: running twice with two matches leaves four cards.
            ContentPlayer.Instance.CardStashes[values[1]].Add(card.Clone());
        }
    }
}
