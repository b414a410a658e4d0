/*
 * Holds a named game event with tags, start conditions and start actions, and loads, saves and
 * copies it as JSON. IsValid passes only when every start condition passes; callers then run the
 * start actions. Loading builds each action and condition by finding the registered template with
 * the same Name in the core lists, cloning it, and filling the clone from its JSON node.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class GameEvent : ISaveFileCompatible
{
    public string Name;
    public List<string> Tags = new();

    public List<GameAction> OnStartActions = new();
    public List<GameCondition> OnStartConditions = new();

    /// <summary>
    /// An event with no conditions is always valid; checking stops at the first condition that
    /// fails.
    /// </summary>
    public bool IsValid()
    {
        foreach (GameCondition c in OnStartConditions) 
            if (!c.IsValid()) return false;

        return true;
    }
    public void FromJSON(JSONNode node)
    {
        Name = node["Name"];

        Tags.Clear();
        for (int i = 0; i < node["Tags"].Count; i++)
            Tags.Add(node["Tags"][i]);

        OnStartActions.Clear();
        for (int i = 0; i < node["OnStartActions"].Count; i++)
        {
            GameAction gAction = CORE.Instance.GameActions.Find(x => x.Name == node["OnStartActions"][i]["Name"]);
            // An unknown action name is logged and skipped, so the event loads with only the
            // actions that were found.
            if (gAction == null)
                CORE.LogMessageError("NO GAME ACTION: " + node["OnStartActions"][i]["Name"]);
            else
            {
                // The template is cloned before FromJSON, so the registered instance is not filled
                // with this event's parameters.
                gAction = gAction.Clone();
                gAction.FromJSON(node["OnStartActions"][i]);
                OnStartActions.Add(gAction);
            }
        }
        OnStartConditions.Clear();
        for (int i = 0; i < node["OnStartConditions"].Count; i++)
        {
            GameCondition gCondition = CORE.Instance.GameConditions.Find(x => x.Name == node["OnStartConditions"][i]["Name"]);
            if (gCondition == null)
                CORE.LogMessageError("NO GAME CONDITION: " + node["OnStartConditions"][i]["Name"]);
            else
            {
                gCondition = gCondition.Clone();
                gCondition.FromJSON(node["OnStartConditions"][i]);
                OnStartConditions.Add(gCondition);
            }
        }
    }


    /// <summary>
    /// Copies the name and tags, then swaps each action and condition in the new lists for its own
    /// Clone, so the copy does not share instances with the original.
    /// </summary>
    public GameEvent Clone()
    {
        GameEvent clone = new()
        {
            Name = Name,
        };
        clone.Tags.AddRange(Tags);

        clone.OnStartActions.AddRange(OnStartActions);
        for (int i = 0; i < clone.OnStartActions.Count; i++) clone.OnStartActions[i] = clone.OnStartActions[i].Clone();

        clone.OnStartConditions.AddRange(OnStartConditions);
        for (int i = 0; i < clone.OnStartConditions.Count; i++) clone.OnStartConditions[i] = clone.OnStartConditions[i].Clone();

        return clone;
    }



    public void ImplementIDs()
    {
        
    }



    public JSONNode ToJSON()
    {
        JSONNode node = new JSONClass();

        node["Name"] = Name;

        for (int i = 0; i < Tags.Count; i++)
            node["Tags"][i] = Tags[i];

        for (int i = 0; i < OnStartActions.Count; i++)
            node["OnStartActions"][i] = OnStartActions[i].ToJSON();
        for (int i = 0; i < OnStartConditions.Count; i++)
            node["OnStartConditions"][i] = OnStartConditions[i].ToJSON();

        return node;
    }
}
