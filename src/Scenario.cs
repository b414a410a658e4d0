/*
 * Converts a scenario to and from JSON and makes copies of it. Its three scenes are saved only by
 * name and looked up again through ResourcesLoader when loading, so those scenes have to be
 * loadable under the same names.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Connects the start, win and lose scenes into one playable scenario, with its icon, theme music and tags.
/// </summary>
public class Scenario : ISaveFileCompatible
{
    public string Name = "Default";
    public string Description = "Unknown";
    public Sprite Icon;
    public List<string> Tags = new List<string>();
    public bool IsStartLocked = false;

    public GameScene StartScene, WinScene, LoseScene;
    public AudioClip ThemeMusic;


    #region SAVE CLASS IMPLEMENTATION
    public void FromJSON(JSONNode node)
    {
        Name = node["Name"].Value;
        Description = node["Description"].Value;
        Icon = ResourcesLoader.Instance.GetSprite(node["Icon"].Value);
        ThemeMusic=ResourcesLoader.Instance.GetClip(node["ThemeMusic"].Value);
        // The flag is written by bool.ToString as True or False, and bool.Parse reads either back.
        // A missing value makes bool.Parse throw.
        IsStartLocked = bool.Parse(node["IsStartLocked"].Value);

        // Each scene comes from ResourcesLoader by name, so loading a scenario does not rebuild
        // its scenes from this node.
        StartScene =ResourcesLoader.Instance.GetGameScene(node["StartScene"].Value);
        WinScene = ResourcesLoader.Instance.GetGameScene(node["WinScene"].Value);
        LoseScene=ResourcesLoader.Instance.GetGameScene(node["LoseScene"].Value);

        Tags.Clear();
        for (int i = 0; i < node["Tags"].Count; i++)
        {
            Tags.Add(node["Tags"][i].Value);
        }
    }
    #endregion

    public Scenario Clone()
    {
        // The copy shares the same scene, icon and music objects, so editing one of those scenes
        // affects both scenarios.
        Scenario clone=new Scenario()
        {
            Name = Name,
            Description = Description,
            Icon=Icon,
            IsStartLocked=IsStartLocked,
            StartScene=StartScene,
            WinScene=WinScene,
            LoseScene=LoseScene,
            ThemeMusic=ThemeMusic
        };

        // Only the tag list is new, so tags can change on the copy independently.
        clone.Tags.AddRange(Tags);
        return clone;
    }

    #region SAVE CLASS IMPLEMENTATION
    public void ImplementIDs()
    {
    }

    public JSONNode ToJSON()
    {
        JSONClass node = new JSONClass();

        node["Name"] = Name;
        node["Description"] = Description;
        node["Icon"] = Icon == null ? "" : Icon.name;
        node["ThemeMusic"] = ThemeMusic == null ? "" : ThemeMusic.name;
        node["IsStartLocked"] = IsStartLocked.ToString();

        // An unset scene is written as an empty name.
        node["StartScene"] = StartScene == null ? "" : StartScene.Name;
        node["WinScene"] = WinScene == null ? "" : WinScene.Name;
        node["LoseScene"] = LoseScene == null ? "" : LoseScene.Name;

        Debug.Log(node.ToString());

        // Tags are written by index, so FromJSON reads them back in the same order.
        for (int i=0;i<Tags.Count;i++)
        {
            node["Tags"][i] = Tags[i];
        }


        return node;
    }
    #endregion

}
