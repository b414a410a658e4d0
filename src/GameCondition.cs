/*
 * Defines the base condition type and its concrete tests on session stats, session rules, card
 * stashes and the cards in the hand. Each condition keeps its parameters as strings in
 * ParamValues, in the order ExpectingParams names them. Every subclass tests game state and then
 * returns the base IsValid on a pass or its negation on a fail; the base returns the inverse of
 * Reverse, so Reverse flips every outcome. Conditions are saved and loaded as JSON, and Clone
 * gives each copy its own parameter list.
 */
using System;
using SimpleJSON;
using UnityEngine;
using System.Collections.Generic;

public class GameCondition : ISaveFileCompatible
{
    /// <summary>
    /// When true, each test's outcome is inverted: a passing test yields false and a failing one
    /// yields true.
    /// </summary>
    public bool Reverse;
    /// <summary>
    /// Read by index in the subclasses; for the stat conditions, index 0 is the stat name and index
    /// 1 the number, stored as text.
    /// </summary>
    public List<string> ParamValues = new();

    public virtual string Name {
        get { return "Base"; }
    }
    public virtual string DisplayName { get => Name; }
    public virtual string IconName => "checklist";
    /// <summary>
    /// In this class, and in each subclass shown, every read builds a new list.
    /// </summary>
    public virtual List<string> ExpectingParams => new();
    public virtual List<Action<Action>> PickButtonActions => new();

    /// <summary>
    /// Tests the condition against its own stored parameters rather than values passed in.
    /// </summary>
    public virtual bool IsValid()
    {
        return IsValid(ParamValues);
    }
    /// <summary>
    /// Shared ending for every test. It logs the condition name and returns !Reverse; subclasses
    /// return it on a pass and its negation on a fail. With Reverse false, a pass gives true and a
    /// fail gives false; with Reverse true, both flip.
    /// </summary>
    public virtual bool IsValid(List<string> values)
    {
        CORE.LogMessage("GA - " + Name);
        return !Reverse;
    }

    public virtual void FromJSON(JSONNode node)
    {
        ExpectingParams.Clear();
        for (int i = 0; i < node["Parameters"].Count; i++)
            ExpectingParams.Add(node["Parameters"][i]);

        ParamValues.Clear();
        for (int i = 0; i < node["ParamValues"].Count; i++)
            ParamValues.Add(node["ParamValues"][i]);

        // bool.Parse throws unless the stored text is a bool literal such as "True" or "False",
        // which is the form bool.ToString writes in ToJSON.
        Reverse = bool.Parse(node["Reverse"]);
    }
    public virtual void ImplementIDs()
    {
        
    }
    /// <summary>
    /// Writes the name, Reverse and both parameter lists under the keys FromJSON reads back. The
    /// Name key is what GameEvent matches against the registered conditions to pick the type when
    /// loading.
    /// </summary>
    public virtual JSONNode ToJSON()
    {
        JSONNode node = new JSONClass();

        node["Name"] = Name;
        node["Reverse"] = Reverse.ToString();

        for (int i = 0; i < ExpectingParams.Count; i++)
            node["Parameters"][i] = ExpectingParams[i];

        for (int i = 0; i < ParamValues.Count; i++)
            node["ParamValues"][i] = ParamValues[i];

        return node;
    }


    /// <summary>
    /// MemberwiseClone keeps the runtime subclass and copies its fields. ParamValues is then given
    /// a new list, so editing the clone's parameters leaves the original untouched.
    /// </summary>
    public GameCondition Clone()
    {
        GameCondition clone = (GameCondition)MemberwiseClone();

        clone.Reverse = Reverse;
        clone.ParamValues = new();
        clone.ParamValues.AddRange(ParamValues);
        return clone;
    }
}






/// <summary>
/// Passes when the session stat named by the first parameter is strictly greater than the whole
/// number in the second. For example, a stat of 5 fails against "5" and passes against "4".
/// </summary>
public class GCHasStatAbove : GameCondition
{
    public override string Name
    {
        get
        {
            return "Has Stat Above ";
        }
    }
    public override string IconName => "checklist";
    public override List<string> ExpectingParams => new() { "Stat", "Above" };
    public override string DisplayName { get => Name + " Stat:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)") + " Value:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Number)"); }
    /// <summary>
    /// Only the stat name has a picker; the number is typed. A missing first slot is added before
    /// writing, and a null pick clears the name to an empty string.
    /// </summary>
    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((Action onComplete) =>
            {
                PickCustomStatWindowUI.Instance.Show((GameStat stat) =>
                {
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = stat == null ? "" : stat.Name;
                    onComplete?.Invoke();
                }, "Pick a custom Stat:");
            });

            return list;
        }
    }

    public override bool IsValid(List<string> values)
    {
        // A number that does not parse counts as a failed test. Reading values[1] needs at least
        // two values.
        if (int.TryParse(values[1], out int above) && ContentPlayer.Instance.GetSessionStat(values[0]) > above)
            return base.IsValid(values);

        return !base.IsValid(values);
    }
}

/// <summary>
/// Passes when the named session stat equals the whole number in the second parameter exactly; text
/// that does not parse as a number fails.
/// </summary>
public class GCHasStatEquals : GameCondition
{
    public override string Name
    {
        get
        {
            return "Has Stat Equal ";
        }
    }
    public override string IconName => "checklist";
    public override string DisplayName { get => Name + " Stat:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)") + " Value:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Number)");}
    public override List<string> ExpectingParams => new() { "Stat", "Equals To" };

    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((onComplete) =>
            {
                PickCustomStatWindowUI.Instance.Show((stat) =>
                {
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = stat == null ? "" : stat.Name;
                    onComplete?.Invoke();
                }, "Pick a custom Stat:");
            });

            return list;
        }
    }

    public override bool IsValid(List<string> values)
    {
        if (int.TryParse(values[1], out int value) && ContentPlayer.Instance.GetSessionStat(values[0]) == value)
            return base.IsValid(values);

        return !base.IsValid(values);
    }
}

/// <summary>
/// Passes when the named session stat is strictly below the number. For example, a stat of 2 passes
/// against "3" and fails against "2".
/// </summary>
public class GCHasStatBelow : GameCondition
{
    public override string Name
    {
        get
        {
            return "Has Stat Below ";
        }
    }
    public override string IconName => "checklist";
    public override string DisplayName { get => Name + " Stat:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)") + " Value:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Number)"); }
    public override List<string> ExpectingParams => new() { "Stat", "Below  To" };

    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((Action onComplete) =>
            {
                PickCustomStatWindowUI.Instance.Show((GameStat stat) =>
                {
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = stat == null ? "" : stat.Name;

                    onComplete?.Invoke();
                }, "Pick a custom Stat:");
            });

            return list;
        }
    }

    public override bool IsValid(List<string> values)
    {
        if (int.TryParse(values[1], out int below) && ContentPlayer.Instance.GetSessionStat(values[0]) < below)
            return base.IsValid(values);

        return !base.IsValid(values);
    }
}
/// <summary>
/// Passes when the content player reports the rule named by the single parameter as present.
/// </summary>
public class GCHasSessionRule : GameCondition
{
    public override string Name
    {
        get
        {
            return "Has Session Rule ";
        }
    }
    public override string IconName => "checklist";
    public override string DisplayName { get => Name + " Session Rule:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)"); }
    public override List<string> ExpectingParams => new() { "Session Rule" };
    public override bool IsValid(List<string> values)
    {
        if (ContentPlayer.Instance.HasSessionRule(values[0]))
            return base.IsValid(values);

        return !base.IsValid(values);
    }
}
/// <summary>
/// A stash that does not exist and an existing stash with no cards both pass; only a stash holding
/// at least one card fails.
/// </summary>
public class GCIsStashEmpty : GameCondition
{
    public override string Name
    {
        get
        {
            return "Is Stash Empty";
        }
    }
    public override string IconName => "checklist";
    public override string DisplayName { get => Name + " Stash:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)"); }
    public override List<string> ExpectingParams => new() { "Stash" };

    public override bool IsValid(List<string> values)
    {
        if (!ContentPlayer.Instance.CardStashes.ContainsKey(values[0])) return base.IsValid(values);
        if (ContentPlayer.Instance.CardStashes[values[0]].Count == 0) return base.IsValid(values);

        return !base.IsValid(values);
    }
}
/// <summary>
/// Passes when the named stash exists and holds a card whose Name matches the first parameter
/// exactly. The picker fills only the card name; the stash name is typed.
/// </summary>
public class GCIsCardInStash : GameCondition
{
    public override string Name {
        get { return "Has Card In Stash "; }
    }
    public override string IconName => "checklist";
    public override string DisplayName { get => Name + " Card:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)") + " Stash:" + (ParamValues.Count > 1 ? ParamValues[1] : " (Name)");}
    public override List<string> ExpectingParams => new() { "Card", "Stash" };

    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((Action onComplete) =>
            {
                PickCustomCardUI.Instance.Show((Card card) =>
                {
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = card == null ? "" : card.Name;
                    onComplete?.Invoke();
                }, "Pick a custom card:");
            });

            return list;
        }
    }

    public override bool IsValid(List<string> values)
    {
        // ContainsKey runs first, so a missing stash fails the test instead of throwing on the
        // dictionary lookup.
        if (ContentPlayer.Instance.CardStashes.ContainsKey(values[1]) && ContentPlayer.Instance.CardStashes[values[1]].Find(x => x.Name == values[0]) != null)
            return base.IsValid(values);

        return !base.IsValid(values);
    }
}
/// <summary>
/// Passes when any card currently shown in the hand has the given name.
/// </summary>
public class GCIsCardInHand : GameCondition
{
    public override string Name
    {
        get
        {
            return "Has Card In Hand ";
        }
    }
    public override string IconName => "checklist";
    public override string DisplayName { get => Name + " Card:" + (ParamValues.Count > 0 ? ParamValues[0] : " (Name)"); }
    public override List<string> ExpectingParams => new() { "Card" };
    public override List<Action<Action>> PickButtonActions
    {
        get
        {
            List<Action<Action>> list = new();


            list.Add((Action onComplete) =>
            {
                PickCustomCardUI.Instance.Show((Card card) =>
                {
                    if (ParamValues.Count == 0)
                        ParamValues.Add("");

                    ParamValues[0] = card == null ? "" : card.Name;
                    onComplete?.Invoke();
                }, "Pick a custom card:");
            });

            return list;
        }
    }

    public override bool IsValid(List<string> values)
    {
        // Walks the hand's UI children and reads each one's CardUI and current card. It returns at
        // the first match, so duplicate cards change nothing.
        for(int i = 0; i < HandUI.LastInstance.Container.childCount; i++)
        {
            if (HandUI.LastInstance.Container.GetChild(i).GetComponent<CardUI>().CurrentCard.Name == values[0])
                return base.IsValid(values);
        }

        return !base.IsValid(values);
    }
}
