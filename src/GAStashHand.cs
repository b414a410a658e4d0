/*
 * Game action that copies every card currently in the hand into a named stash. Its display name
 * leaves out the action name and shows only the stash.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

public class GAStashHand : GameAction {

    public override string Name {
        get {
            return "Stash Hand";
        }
    }
    public override string DisplayName {
        get {
            return " Stash:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)");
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
            l.Add("Stash Name");
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        if (ParamValues.Count < 1) {
            return;
        }
        // The stash is created even when no hand exists, because the HandUI check comes
        // afterwards.
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[0])) {
            ContentPlayer.Instance.CardStashes.Add(values[0], new List<Card>());
        }
        if (HandUI.LastInstance == null) {
            return;
        }
        // Each child of the hand's Container holds a CardUI whose CurrentCard is cloned and
        // appended. The hand itself is left as it is.
        for (int i = 0; i < HandUI.LastInstance.Container.childCount; i++) {
            ContentPlayer.Instance.CardStashes[values[0]].Add(HandUI.LastInstance.Container.GetChild(i).GetComponent<CardUI>().CurrentCard.Clone());
        }
    }
}
