/*
 * Game action that draws one specific card, named by its parameter, into the hand. The card is
 * resolved by name through ResourcesLoader.Instance.GetCard when the action executes.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GADrawCard : GameAction {

    public override string Name {
        get {
            return "Draw Card";
        }
    }
    public override string DisplayName {
        get {
            return Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : "");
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
            l.Add("Card Name");
            return l;
        }
    }

    public override List<System.Action<System.Action>> PickButtonActions {
        get {
            List<System.Action<System.Action>> l = new List<System.Action<System.Action>>();
            l.Add((onComplete) => {
                // The picker stores only the chosen card's Name, first growing ParamValues to one
                // entry if it is empty. A null pick writes an empty name, and onComplete fires in
                // either case.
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

        // Only the name is kept, so each execution looks the card up again.
        Card card = ResourcesLoader.Instance.GetCard(values[0]);

        HandUI.LastInstance.DrawCard(card);
    }
}
