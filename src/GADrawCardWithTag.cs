/*
 * Game action, shown as "Draw Random Card", that draws into the hand one randomly chosen custom
 * card carrying a given tag.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

public class GADrawCardWithTag : GameAction {

    public override string Name {
        get {
            return "Draw Random Card";
        }
    }
    public override string DisplayName {
        get {
            return Name + " Tag:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Tag)");
        }
    }
    public override string IconName {
        get {
            return "card-play";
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
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so three matches
        // give an index of 0, 1 or 2, each equally likely.
        Card card = cards[Random.Range(0, cards.Count)];

        HandUI.LastInstance.DrawCard(card);
    }
}
