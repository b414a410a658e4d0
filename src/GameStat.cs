/*
 * Holds a stat's name, icon, sounds, text style, description and cap. It can be copied and saved
 * to and loaded from JSON, with the icon and sounds stored by asset name.
 */
using SimpleJSON;
using UnityEngine;

public class GameStat : ISaveFileCompatible
{
    public string Name;
    public Sprite Icon;
    public AudioClip GainSound, LoseSound;


    public int FontIndex;
    public int FontSize=18;
    public Color FontColor=Color.white;
    public string Description;
    public int Cap;

    /// <summary>
    /// Every field is copied. The icon and sounds are shared references.
    /// </summary>
    public GameStat Clone()
    {
        return new GameStat() { 
            Name=Name,
            Description=Description,
            Icon=Icon,
            GainSound=GainSound,
            LoseSound=LoseSound,
            FontIndex=FontIndex,
            FontSize=FontSize,
            FontColor=FontColor,

            Cap=Cap
        };
    }

    #region SAVE CLASS IMPLEMENTATION
    public void FromJSON(JSONNode node)
    {
        Name = node["Name"].Value;
        Description = node["Description"].Value;
        Icon = ResourcesLoader.Instance.GetSprite(node["Icon"].Value);
        // Cap must be saved as an integer, because int.Parse throws when it cannot parse the
        // value.
        Cap = int.Parse(node["Cap"].Value);
        GainSound= ResourcesLoader.Instance.GetClip(node["GainSound"].Value);
        LoseSound = ResourcesLoader.Instance.GetClip(node["LoseSound"].Value);

        // An empty FontIndex gives 0, the first font.
        FontIndex = string.IsNullOrEmpty(node["FontIndex"].Value) ? 0 : int.Parse(node["FontIndex"].Value);
        if (!string.IsNullOrEmpty(node["FontSize"].Value))
        {
            // A value that is present but not a number gives 0 through TryParse. Only an empty
            // value gives the default of 18.
            int.TryParse(node["FontSize"].Value, out FontSize);
        }
        else
        {
            FontSize = 18;
        }

        // The color uses the same hex format that ToJSON writes, and an unparsable value gives
        // white.
        if (ColorUtility.TryParseHtmlString(node["FontColor"].Value, out Color clr))
        {
            FontColor = clr;
        }
        else
        {
            FontColor = Color.white;
        }

    }


    public void ImplementIDs()
    {
    }

    /// <summary>
    /// Every value is written as a string, and FromJSON parses the numbers and the color back from
    /// those strings.
    /// </summary>
    public JSONNode ToJSON()
    {
        return new JSONClass()
        {
            ["Name"] = Name,
            ["Description"] = Description,
            ["Icon"] = Icon == null ? "" : Icon.name,
            ["Cap"]=Cap.ToString(),
            ["GainSound"] = GainSound == null?"": GainSound.name,
            ["LoseSound"] = LoseSound==null?"":LoseSound.name,
            ["FontIndex"]=FontIndex.ToString(),
            ["FontSize"]=FontSize.ToString(),
            ["FontColor"]="#"+ColorUtility.ToHtmlStringRGBA(FontColor)
        };
    }
    #endregion
}
