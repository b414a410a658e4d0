/*
 * Holds one card's definition: its text, three sprites, font settings, tags and the game actions
 * that run when it is used. Clone builds a copy with its own tag list and its own actions, so a
 * stash can hold cards that change independently. FromJSON rebuilds a card from saved data. It
 * resolves sprites by name through ResourcesLoader and resolves actions by name against the
 * prototypes in CORE.Instance.GameActions. ToJSON writes the same keys back, storing each sprite
 * as its name.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Card : ISaveFileCompatible {

    public string Name;
    public string Description;
    public Sprite Icon;
    public Sprite CardTheme;
    public Sprite CardBack;
    public List<GameAction> OnUseActions = new List<GameAction>();
    public int FontIndex = 0;
    public int FontSize = 18;
    public Color FontColor = Color.white;
    public List<string> Tags = new List<string>();
    /// <summary>
    /// Sprites are shared by reference. Tags is refilled and each action goes through
    /// GameAction.Clone, so changing the clone's tags or action parameters leaves this card as it
    /// was.
    /// </summary>
    public Card Clone() {
        Card clone = new Card();
        clone.Name = Name;
        clone.Description = Description;
        clone.Icon = Icon;
        clone.CardTheme = CardTheme;
        clone.CardBack = CardBack;
        clone.Tags.Clear();
        clone.Tags.AddRange(Tags);
        clone.OnUseActions.Clear();
        for (int i = 0; i < OnUseActions.Count; i++) {
            clone.OnUseActions.Add(OnUseActions[i].Clone());
        }
        clone.FontIndex = FontIndex;
        clone.FontSize = FontSize;
        clone.FontColor = FontColor;
        return clone;
    }
    public void FromJSON(JSONNode node) {
        Name = node["Name"].Value;
        Description = node["Description"].Value;
        Icon = ResourcesLoader.Instance.GetSprite(node["Icon"].Value);
        CardTheme = ResourcesLoader.Instance.GetSprite(node["CardTheme"].Value);
        CardBack = ResourcesLoader.Instance.GetSprite(node["CardBack"].Value);
        // int.Parse throws on a missing or non-numeric value. FontSize below falls back to 18
        // instead, and FontColor keeps its current value when the text cannot be parsed.
        FontIndex = int.Parse(node["FontIndex"].Value);
        if (!int.TryParse(node["FontSize"].Value, out FontSize)) {
            FontSize = 18;
        }
        if (ColorUtility.TryParseHtmlString(node["FontColor"].Value, out Color fontColor)) {
            FontColor = fontColor;
        }
        OnUseActions.Clear();
        for (int i = 0; i < node["OnUseActions"].Count; i++) {
            // Each saved action is matched by Name to a prototype and cloned, so the shared
            // prototype keeps its own parameters. The clone is then filled from the saved node;
            // unknown names are logged and dropped.
            GameAction ga = CORE.Instance.GameActions.Find(x => x.Name == node["OnUseActions"][i]["Name"].Value);
            if (ga == null) {
                CORE.LogMessageError("NO GAME ACTION: " + node["OnUseActions"][i]["Name"].Value);
                continue;
            }
            ga = ga.Clone();
            ga.FromJSON(node["OnUseActions"][i]);
            OnUseActions.Add(ga);
        }
        Tags.Clear();
        for (int i = 0; i < node["Tags"].Count; i++) {
            Tags.Add(node["Tags"][i].Value);
        }
    }

    public void ImplementIDs() { }

    public JSONNode ToJSON() {
        JSONNode node = new JSONClass();

        node["Name"] = Name;
        node["Description"] = Description;
        node["Icon"] = Icon == null ? "" : Icon.name;
        node["CardTheme"] = CardTheme == null ? "" : CardTheme.name;
        node["CardBack"] = CardBack == null ? "" : CardBack.name;
        node["FontIndex"] = FontIndex.ToString();
        node["FontSize"] = FontSize.ToString();
        // White is written as "#FFFFFFFF", which TryParseHtmlString in FromJSON reads back.
        node["FontColor"] = "#" + ColorUtility.ToHtmlStringRGBA(FontColor);
        for (int i = 0; i < OnUseActions.Count; i++) {
            node["OnUseActions"][i] = OnUseActions[i].ToJSON();
        }
        for (int i = 0; i < Tags.Count; i++) {
            node["Tags"][i] = Tags[i];
        }
        return node;
    }
}
