/*
 * Holds game-wide presentation settings: name, icon, description, font index, size and colour,
 * credits, main menu music and background, and the images and sounds used for buttons and cards.
 * FromJSON resolves each asset through the resources loader from the name stored under its key.
 * ToJSON writes back each asset's Unity object name, or an empty string when the asset is unset,
 * so reloading depends on the loader finding assets by those names.
 */
using SimpleJSON;
using UnityEngine;

public class GameMiscData : ISaveFileCompatible
{
    public string Name;
    public Sprite Icon;
    public string Description;

    public int FontIndex;
    /// <summary>
    /// Also restored when the saved font size is empty.
    /// </summary>
    public int FontSize = 18;
    /// <summary>
    /// Also the fallback when the saved colour text cannot be parsed.
    /// </summary>
    public Color FontColor = Color.white;
    public string Credits;

    public AudioClip MainMenuMusic;
    public Sprite MainMenuBackground;


    public Sprite ButtonIdleImage;
    public Sprite ButtonHoverImage;
    public AudioClip ButtonHoverSound;
    public Sprite ButtonClickImage;
    public AudioClip ButtonClickSound;

    public AudioClip CardHoverSound;
    public AudioClip CardSelectSound;
    public AudioClip CardUseSound;
    public AudioClip CardDestroySound;
    public AudioClip CardClearAllSound;
    public AudioClip CardCancelSound;
    public AudioClip CardDrawSound;

    public void FromJSON(JSONNode node)
    {
        Name = node["Name"];
        Icon = ResourcesLoader.Instance.GetSprite(node["Icon"]);
        Description = node["Description"];

        // An empty FontIndex becomes 0, but non-empty text that is not a whole number makes
        // int.Parse throw.
        FontIndex = string.IsNullOrEmpty(node["FontIndex"]) ? 0 : int.Parse(node["FontIndex"]);
        // On failure, int.TryParse writes 0 into FontSize, so non-numeric text gives a size of 0,
        // not 18.
        if (!string.IsNullOrEmpty(node["FontSize"]))
            int.TryParse(node["FontSize"], out FontSize);
        else
            FontSize = 18; // default value

        // TryParseHtmlString accepts a form such as "#RRGGBBAA", which is what ToJSON writes with
        // ToHtmlStringRGBA.
        if (ColorUtility.TryParseHtmlString(node["FontColor"], out Color colorParsed))
            FontColor = colorParsed;
        else
            FontColor = Color.white; // default value;

        Credits = node["Credits"];

        MainMenuMusic = ResourcesLoader.Instance.GetClip(node["MainMenuMusic"]);
        MainMenuBackground = ResourcesLoader.Instance.GetSprite(node["MainMenuBackground"]);

        ButtonIdleImage = ResourcesLoader.Instance.GetSprite(node["ButtonIdleImage"]);
        ButtonHoverSound = ResourcesLoader.Instance.GetClip(node["ButtonHoverSound"]);
        ButtonHoverImage = ResourcesLoader.Instance.GetSprite(node["ButtonHoverImage"]);
        ButtonClickSound = ResourcesLoader.Instance.GetClip(node["ButtonClickSound"]);
        ButtonClickImage = ResourcesLoader.Instance.GetSprite(node["ButtonClickImage"]);

        // The card sound keys drop the Sound suffix of the field names; ToJSON writes the same
        // short keys.
        CardHoverSound = ResourcesLoader.Instance.GetClip(node["CardHover"]);
        CardSelectSound = ResourcesLoader.Instance.GetClip(node["CardSelect"]);
        CardUseSound = ResourcesLoader.Instance.GetClip(node["CardUse"]);
        CardDestroySound = ResourcesLoader.Instance.GetClip(node["CardDestroy"]);
        CardClearAllSound = ResourcesLoader.Instance.GetClip(node["CardClearAll"]);
        CardCancelSound = ResourcesLoader.Instance.GetClip(node["CardCancel"]);
        CardDrawSound = ResourcesLoader.Instance.GetClip(node["CardDraw"]);
    }

    public void ImplementIDs()
    {
        
    }

    public JSONNode ToJSON()
    {
        // Unset assets are saved as an empty string, so every key is always present in the output.
        return new JSONClass()
        {
            ["Name"] = Name,
            ["Icon"] = (Icon == null ? "" : Icon.name),
            ["Description"] = Description,

            ["FontIndex"] = FontIndex.ToString(),
            ["FontSize"] = FontSize.ToString(),
            ["FontColor"] = "#" + ColorUtility.ToHtmlStringRGBA(FontColor),
            ["Credits"] = Credits,


            ["MainMenuMusic"] = (MainMenuMusic == null ? "" : MainMenuMusic.name),
            ["MainMenuBackground"] = (MainMenuBackground == null ? "" : MainMenuBackground.name),
            ["ButtonIdleImage"] = (ButtonIdleImage == null ? "" : ButtonIdleImage.name),
            ["ButtonHoverSound"] = (ButtonHoverSound == null ? "" : ButtonHoverSound.name),
            ["ButtonHoverImage"] = (ButtonHoverImage == null ? "" : ButtonHoverImage.name),
            ["ButtonClickSound"] = (ButtonClickSound == null ? "" : ButtonClickSound.name),
            ["ButtonClickImage"] = (ButtonClickImage == null ? "" : ButtonClickImage.name),

            ["CardHover"] = (CardHoverSound == null ? "" : CardHoverSound.name),
            ["CardSelect"] = (CardSelectSound == null ? "" : CardSelectSound.name),
            ["CardUse"] = (CardUseSound == null ? "" : CardUseSound.name),
            ["CardDestroy"] = (CardDestroySound == null ? "" : CardDestroySound.name),
            ["CardClearAll"] = (CardClearAllSound == null ? "" : CardClearAllSound.name),
            ["CardCancel"] = (CardCancelSound == null ? "" : CardCancelSound.name),
            ["CardDraw"] = (CardDrawSound == null ? "" : CardDrawSound.name),
        };
    }
}
