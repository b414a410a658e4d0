/*
 * Reads and writes a scene's data as JSON and makes independent copies of it. Images and sounds
 * are stored by asset name and loaded again through ResourcesLoader. Each start action is rebuilt
 * from the template in CORE.Instance.GameActions with the same name, then filled with its own
 * saved settings. Fields that are missing or cannot be parsed fall back to fixed defaults.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents a scene of the game: its presentation, font setup, tags and the actions run when it starts.
/// </summary>

public class GameScene : ISaveFileCompatible
{
    public string Name;
    public string Description;

    public float OffsetX, OffsetY;
    public Sprite Background;
    public VideoInstance BackgroundVideo;
    public AudioClip Soundscape, Music;

    public AudioClip EntrySound;
    public int FontIndex=0;
    public int FontSize = 18;
    public Color FontColor=Color.white;

    public List<string> Tags = new List<string>();
    public List<GameAction> OnStartActions = new List<GameAction>();

    public string NextSceneName;

    #region SAVE CLASS IMPLEMENTATION
    public void FromJSON(JSONNode node)
    {
        Name = node["Name"].Value;
        Description = node["Description"].Value;

        //NO ICON
        Background = ResourcesLoader.Instance.GetSprite(node["Background"].Value);
        // A video instance is built only when the node holds a BackgroundVideo entry. Otherwise
        // the field is cleared, so a reused object does not keep an earlier video.
        if (node["BackgroundVideo"]!=null)
        {
            BackgroundVideo = new VideoInstance("", true, true);
            BackgroundVideo.FromJSON(node["BackgroundVideo"]);
        }
        else
        {
            BackgroundVideo = null;
        }

        Soundscape = ResourcesLoader.Instance.GetClip(node["Soundscape"].Value);
        Music = ResourcesLoader.Instance.GetClip(node["Music"].Value);
        EntrySound = ResourcesLoader.Instance.GetClip(node["EntrySound"].Value);

        //SYSTEM SETUP
        FontIndex = string.IsNullOrEmpty(node["FontIndex"].Value)?0:int.Parse(node["FontIndex"].Value);
        // The color is saved as a hex string with alpha, such as #FFFFFFFF for white. Anything
        // that cannot be parsed gives white.
        if (ColorUtility.TryParseHtmlString(node["FontColor"].Value, out Color clr))
        {
            FontColor = clr;
        }
        else
        {
            FontColor = Color.white;
        }

        if (!string.IsNullOrEmpty(node["FontSize"].Value))
        {
            // When the value is present but not a number, TryParse writes 0 into FontSize. Only an
            // empty value gives the default of 18.
            int.TryParse(node["FontSize"].Value, out FontSize);
        }
        else
        {
            FontSize = 18;
        }

        Tags.Clear();
        for (int i = 0; i < node["Tags"].Count; i++)
        {
            Tags.Add(node["Tags"][i].Value);
        }

        OnStartActions.Clear();
        for (int i = 0; i < node["OnStartActions"].Count; i++)
        {

            // A saved action is matched to a registered template by Name. Unknown names are logged
            // and skipped, so the loaded list can be shorter than the saved one.
            GameAction action = CORE.Instance.GameActions.Find(x => x.Name == node["OnStartActions"][i]["Name"].Value);
            if (action == null)
            {
                CORE.LogMessageError("NO GAME ACTION: " + node["OnStartActions"][i]["Name"].Value);
                continue;
            }


            // The template is cloned before loading, so each scene's settings stay out of the
            // shared template.
            action = action.Clone();
            action.FromJSON(node["OnStartActions"][i]); //load json

            OnStartActions.Add(action);
        }

        NextSceneName = node["NextScene"].Value;

        // A missing or non-numeric offset becomes 0, because TryParse writes 0 when it fails.
        float.TryParse(node["OffsetX"].Value, out OffsetX);
        float.TryParse(node["OffsetY"].Value, out OffsetY);
    }
    #endregion

    public GameScene Clone()
    {
        // The video is recreated from its path, loop and sound settings. Sprites and audio clips
        // are shared, not copied.
        GameScene clone = new GameScene()
        {
            Name = Name,
            Description = Description,

            Background = Background,
            BackgroundVideo = BackgroundVideo == null ? null : new VideoInstance(BackgroundVideo.Path, BackgroundVideo.IsLoop, BackgroundVideo.IsSoundOn),
            Soundscape = Soundscape, Music = Music,

            EntrySound=EntrySound,
        };

        // The tag strings are copied into a new list, and each action is then cloned in its place,
        // so editing the copy never touches this scene's actions.
        clone.Tags.AddRange(Tags);
        clone.OnStartActions.AddRange(OnStartActions);
        for (int i = 0; i < clone.OnStartActions.Count; i++)
        {
            clone.OnStartActions[i] = clone.OnStartActions[i].Clone();
        }

        clone.FontIndex = FontIndex;
        clone.FontColor = FontColor;
        clone.FontSize = FontSize;
        clone.NextSceneName = NextSceneName;

        clone.OffsetX = OffsetX;
        clone.OffsetY = OffsetY;

        return clone;
    }

    #region SAVE CLASS IMPLEMENTATION
    public JSONNode ToJSON()
    {
        JSONClass node = new JSONClass();
        node["Name"] = Name;
        node["Description"] = Description;

        // An unset asset is written as an empty name and read back through ResourcesLoader by that
        // same name.
        node["Background"] = Background == null ? "" : Background.name;
        if (BackgroundVideo != null)
        {
            node["BackgroundVideo"] = BackgroundVideo.ToJSON();
        }
        node["Soundscape"] = Soundscape == null ? "" : Soundscape.name;
        node["Music"] = Music == null ? "" : Music.name;
        node["EntrySound"] = EntrySound == null ? "" : EntrySound.name;

        //SYSTEM SETTINGS
        node["FontIndex"] = FontIndex.ToString();
        node["FontSize"] = FontSize.ToString();
        node["FontColor"] ="#"+ ColorUtility.ToHtmlStringRGBA(FontColor);

        // Tags and actions are written by index, so loading them back by index keeps their order.
        for (int i = 0; i < Tags.Count; i++)
        {
            node["Tags"][i] = Tags[i];
        }

        for (int i = 0; i < OnStartActions.Count; i++)
        {
            node["OnStartActions"][i] = OnStartActions[i].ToJSON();
        }

        // The next scene is saved by its name only.
        node["NextScene"] = NextSceneName;

        node["OffsetX"] = OffsetX.ToString();
        node["OffsetY"] = OffsetY.ToString();

        return node;
    }

    public void ImplementIDs()
    {
    }
    #endregion
}
