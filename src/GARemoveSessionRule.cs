/*
 * Game action that removes one session rule from the content player; the rule name is its single
 * parameter.
 */
using UnityEngine;
using System.Collections.Generic;

public class GARemoveSessionRule : GameAction
{
    
    public override string Name
    {
        get
        {
            return "Remove Session Rule";
        }
    }
    public override string DisplayName { get => Name + " " + (ParamValues.Count > 0 ? ParamValues[0] : ""); }
    public override List<string> ExpectingParams => new() { "Session Rule" };
    public override string IconName => "notebook";
    public override void Execute(List<string> values)
    {
        base.Execute(values);

        // The rule name comes from the values passed in, not from the stored ParamValues.
        ContentPlayer.Instance.RemoveSessionRule(values[0]);
    }
}
