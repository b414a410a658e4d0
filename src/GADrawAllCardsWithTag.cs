/*
 * Game action that draws into the hand every loaded custom card carrying a given tag. It searches
 * ResourcesLoader.Instance.CustomCards, not any stash.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

public class GADrawAllCardsWithTag : GameAction {

    public override string Name {
        get {
            return "Draw All Cards ";
        }
    }
    public override string DisplayName {
        get {
            return Name + " Tag:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)");
        }
    }
    public override string IconName {
        get {
            return "card-draw";
        }
    }

    public override List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("Card Tag");
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        List<Card> cards = ResourcesLoader.Instance.CustomCards.Values.ToList().FindAll(x => x.Tags.Contains(values[0]));
        if (cards == null || cards.Count == 0) {
            return;
        }
        // Each match is drawn once, in the dictionary's value order. The stored card definitions
        // are passed to DrawCard with no Clone call here, and with no match nothing is drawn.
        foreach (Card card in cards) {
            HandUI.LastInstance.DrawCard(card);
        }

    }
}
