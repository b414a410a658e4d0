/*
 * Game action that removes one card, matched by name, from a named stash in
 * ContentPlayer.Instance.CardStashes. Its parameters are the card name, then the stash name.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System.Linq;

public class GAClearFromStash : GameAction {

    public override string Name {
        get {
            return "Clear From Stash";
        }
    }
    public override string DisplayName {
        get {
            return Name + " Card:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)") + " Stash:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Name)");
        }
    }
    public override string IconName {
        get {
            return "expense (1)";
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

    public override void Execute(List<string> values) {
        base.Execute(values);

        // Nothing happens unless two parameters are stored and the stash exists.
        if (ParamValues.Count < 2) {
            return;
        }
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[1])) {
            return;
        }
        // Find returns only the first match, so a stash holding three copies of a card loses just
        // one per execution.
        Card card = ContentPlayer.Instance.CardStashes[values[1]].Find(x => x.Name == values[0]);
        if (card != null) {
            ContentPlayer.Instance.CardStashes[values[1]].Remove(card);
        }
    }
}
