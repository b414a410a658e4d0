/*
 * Base for card game actions. Each subclass supplies its label, icon, parameter names, optional
 * picker buttons and execution, while ParamValues holds the configured values. The Name string
 * doubles as the save key: Card.FromJSON finds a prototype by the saved Name, clones it and lets
 * FromJSON reload the values.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GameAction : ISaveFileCompatible {

    public virtual string Name {
        get {
            return "Base";
        }
    }

    public virtual string DisplayName {
        get {
            return Name;
        }
    }

    public virtual string IconName {
        get {
            return "play-button";
        }
    }

    public List<string> ParamValues = new List<string>();

    public virtual List<string> ExpectingParams {
        get {
            List<string> l = new List<string>();
            l.Add("Value1");
            l.Add("Value2");
            return l;
        }
    }

    public virtual List<System.Action<System.Action>> PickButtonActions {
        get {
            return new List<System.Action<System.Action>>();
        }
    }

    /// <summary>
    /// Runs with the stored ParamValues. Subclass overrides call base.Execute first, which only
    /// logs "GA - " plus Name.
    /// </summary>
    public virtual void Execute() {
        Execute(ParamValues);
    }

    public virtual void Execute(List<string> values) {
        CORE.LogMessage("GA - " + Name);
    }

    public virtual void FromJSON(JSONNode node) {
        ExpectingParams.Clear();

        for (int i = 0; i < node["Parameters"].Count; i++) {
            ExpectingParams.Add(node["Parameters"][i].Value);
        }

        ParamValues.Clear();

        // ParamValues is rebuilt in saved order, so entry 0 is the first parameter, for example
        // the card name before the stash name.
        for (int i = 0; i < node["ParamValues"].Count; i++) {
            ParamValues.Add(node["ParamValues"][i].Value);
        }
    }

    public virtual void ImplementIDs() { }

    public virtual JSONNode ToJSON() {
        JSONNode node = new JSONClass();

        node["Name"] = Name;

        for (int i = 0; i < ExpectingParams.Count; i++) {
            node["Parameters"][i] = ExpectingParams[i];
        }

        for (int i = 0; i < ParamValues.Count; i++) {
            node["ParamValues"][i] = ParamValues[i];
        }

        return node;
    }

    public GameAction Clone() {
        // MemberwiseClone is shallow, so ParamValues is given a fresh copy. Editing a clone's
        // values then leaves the prototype's list unchanged.
        GameAction ga = (GameAction)this.MemberwiseClone();
        ga.ParamValues = new List<string>();
        ga.ParamValues.AddRange(ParamValues);
        return ga;
    }
}
