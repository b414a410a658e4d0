/*
 * Game action that puts a clone of one named card into a named stash, creating the stash on first
 * use. Its parameters are the card name, then the stash name. The single picker button fills only
 * the card name; the stash name is entered separately.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GAStashCard : GameAction {

    public override string Name {
        get {
            return "Stash Card";
        }
    }
    public override string DisplayName {
        get {
            return Name + " Card:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)") + " Stash:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Name)");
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
            l.Add("Card Name");
            l.Add("Stash Name");
            return l;
        }
    }

    public override List<System.Action<System.Action>> PickButtonActions {
        get {
            List<System.Action<System.Action>> l = new List<System.Action<System.Action>>();
            l.Add((onComplete) => {
                PickCustomCardUI.Instance.Show((card) => {
                    if (ParamValues.Count == 0) {
                        ParamValues.Add("");
                    }
                    ParamValues[0] = card == null ? "" : card.Name;
                    onComplete?.Invoke();

                }, "Pick a custom card:");
            });
            return l;
        }
    }

    public override void Execute(List<string> values) {
        base.Execute(values);

        // This guard checks the passed values list, so a call with fewer than two entries does
        // nothing.
        if (values.Count < 2) {
            return;
        }
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[1])) {
            ContentPlayer.Instance.CardStashes.Add(values[1], new List<Card>());
        }
        // Each execution appends another clone, so stashing "Sword" twice gives two separate
        // entries.
        ContentPlayer.Instance.CardStashes[values[1]].Add(ResourcesLoader.Instance.GetCard(values[0]).Clone());
        // The log line reads index 0 of the stash, its oldest entry. That is the card just added
        // only when the stash was empty before.
        Debug.LogError("ADD TO STASH " + values[0] + " | " + ResourcesLoader.Instance.GetCard(values[0]).Name 
            + " | " + values[1] + " | " + ContentPlayer.Instance.CardStashes[values[1]][0].Name);
    }
}
