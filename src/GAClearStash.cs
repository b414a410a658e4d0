/*
 * Game action that empties a named card stash in ContentPlayer.Instance.CardStashes. Its only
 * parameter is the stash name.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System.Linq;

public class GAClearStash : GameAction {

    public override string Name {
        get {
            return "Clear Stash";
        }
    }
    public override string DisplayName {
        get {
            return Name + " Stash:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)");
        }
    }
    public override string IconName {
        get {
            return "broom";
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
        // A missing or already empty stash is a no-op. Clearing keeps the key, so the stash still
        // exists afterwards with zero cards.
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[0]) || ContentPlayer.Instance.CardStashes[values[0]].Count == 0) {
            return;
        }
        ContentPlayer.Instance.CardStashes[values[0]].Clear();

    }
}
