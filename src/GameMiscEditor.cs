/*
 * Edits the single set of game-wide settings kept in one JSON file under the content folder:
 * description, credits, font style, main menu art and music, button images and sounds, and card
 * sounds. Show reads the file, or builds defaults when it is absent, fills every control, and
 * wires the three font selectors so each change updates CurrentData and restyles the text fields
 * through RefreshFont. Confirm copies every control back into CurrentData and writes the whole
 * object to the same path, replacing the file. There is no completion callback; the file is the
 * only output.
 */
using SimpleJSON;
using System;
using TMPro;
using UnityEngine;

public class GameMiscEditor : InternalEditorBase
{
    public static GameMiscEditor Instance;

    protected GameMiscData CurrentData;

    [SerializeField]
    protected TMP_InputField DescriptionField;

    public FontSelectorUI FontSelector;
    public ColorSelectorUI FontColorSelector;
    public FontSizeSelectorUI FontSizeSelector;

    [SerializeField]
    protected TMP_InputField CreditsField;

    public AudioSlotUI MainMenuMusicSlot;
    public ImageSlotUI MainMenuBGSlot;

    //default button
    public ImageSlotUI ButtonIdleImageSlot;

    public AudioSlotUI ButtonHoverSoundSlot;
    public ImageSlotUI ButtonHoverImageSlot;

    public AudioSlotUI ButtonClickSoundSlot;
    public ImageSlotUI ButtonClickImageSlot;

    //cards
    public AudioSlotUI CardHoverSoundSlot;
    public AudioSlotUI CardSelectSoundSlot;
    public AudioSlotUI CardUseSoundSlot;
    public AudioSlotUI CardDestroySoundSlot;

    public AudioSlotUI CardClearAllSoundSlot;
    public AudioSlotUI CardCancelSoundSlot;
    public AudioSlotUI CardDrawSoundSlot;

    void Awake()
    {
        Instance = this;

        gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();

        // Reloaded on every opening, so edits that were never confirmed do not carry over.
        CurrentData = LoadMiscFile();

        if (CurrentData == null)
        {
            CurrentData = new GameMiscData();

            // Used only when no file exists; the suffix is a random number from 0 to 9998.
            CurrentData.Name = DefaultName + UnityEngine.Random.Range(0, 9999).ToString();

            CurrentData.Icon = DefaultIcon;
        }

        NameLabel.text = CurrentData.Name;

        IconSlot.CurrentDisplayImage.sprite = CurrentData.Icon;

        DescriptionField.text = CurrentData.Description;

        // FontIndex is used directly as an index into AvailableFonts, so it has to be in range for
        // that list.
        FontSelector.SetInfo(CORE.Instance.AvailableFonts[CurrentData.FontIndex], () =>
        {
            // The index is recovered from the font the selector's label now shows.
            CurrentData.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);

            RefreshFont();
        });

        FontColorSelector.SetInfo(CurrentData.FontColor, () =>
        {
            CurrentData.FontColor = FontColorSelector.SelectedColor;

            RefreshFont();
        });

        // FontSizeSelectorUI calls back only after a whole number parses, so FontSize only
        // receives integers from here.
        FontSizeSelector.SetInfo(CurrentData.FontSize, () =>
        {
            CurrentData.FontSize = FontSizeSelector.SelectedSize;

            RefreshFont();
        });

        // Applies the loaded font, colour and size to the fields now, since the selector callbacks
        // are set up for later changes.
        RefreshFont();

        CreditsField.text = CurrentData.Credits;

        MainMenuBGSlot.CurrentDisplayImage.sprite = CurrentData.MainMenuBackground;

        MainMenuMusicSlot.SetInfo(CurrentData.MainMenuMusic);

        ButtonIdleImageSlot.CurrentDisplayImage.sprite = CurrentData.ButtonIdleImage;

        ButtonHoverImageSlot.CurrentDisplayImage.sprite = CurrentData.ButtonHoverImage;

        ButtonHoverSoundSlot.SetInfo(CurrentData.ButtonHoverSound);

        ButtonClickImageSlot.CurrentDisplayImage.sprite = CurrentData.ButtonClickImage;

        ButtonClickSoundSlot.SetInfo(CurrentData.ButtonClickSound);

        CardHoverSoundSlot.SetInfo(CurrentData.CardHoverSound);

        CardSelectSoundSlot.SetInfo(CurrentData.CardSelectSound);

        CardUseSoundSlot.SetInfo(CurrentData.CardUseSound);

        CardDestroySoundSlot.SetInfo(CurrentData.CardDestroySound);

        CardClearAllSoundSlot.SetInfo(CurrentData.CardClearAllSound);

        CardCancelSoundSlot.SetInfo(CurrentData.CardCancelSound);

        CardDrawSoundSlot.SetInfo(CurrentData.CardDrawSound);
    }

    public GameMiscData LoadMiscFile()
    {
        // The same path is built again in Confirm, so both places have to change together.
        string path = Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//Misc/MiscData.json";

        if (System.IO.File.Exists(path))
        {
            string json = System.IO.File.ReadAllText(path);

            GameMiscData gameMiscData = new GameMiscData();
            gameMiscData.FromJSON(JSON.Parse(json));

            return gameMiscData;
        }
        else
        {
            // The missing file is logged and null returned; Show then falls back to defaults.
            CORE.LogMessageError("NO MISC FILE IN PATH: " + path);

            return null;
        }
    }

    public void RefreshFont()
    {
        // The description field is styled from CurrentData first, and the name label and credits
        // field copy their font and colour from it.
        DescriptionField.fontAsset = CORE.Instance.AvailableFonts[CurrentData.FontIndex];

        DescriptionField.textComponent.color = CurrentData.FontColor;

        NameLabel.font = DescriptionField.fontAsset;

        NameLabel.color = DescriptionField.textComponent.color;

        CreditsField.fontAsset = DescriptionField.fontAsset;

        CreditsField.textComponent.color = DescriptionField.textComponent.color;

        // Size is taken from CurrentData for all three text elements.
        DescriptionField.textComponent.fontSize = CurrentData.FontSize;

        NameLabel.fontSize = CurrentData.FontSize;

        CreditsField.textComponent.fontSize = CurrentData.FontSize;
    }

    public override void Confirm()
    {
        // base.Confirm runs before any control is read back.
        base.Confirm();

        CurrentData.Icon = IconSlot.CurrentDisplayImage.sprite;

        CurrentData.Description = DescriptionField.text;

        CurrentData.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);

        CurrentData.FontColor = FontColorSelector.SelectedColor;

        CurrentData.Credits = CreditsField.text;

        CurrentData.MainMenuBackground = MainMenuBGSlot.CurrentDisplayImage.sprite;
        CurrentData.MainMenuMusic = MainMenuMusicSlot.CurrentClip;

        CurrentData.ButtonIdleImage = ButtonIdleImageSlot.CurrentDisplayImage.sprite;

        CurrentData.ButtonHoverImage = ButtonHoverImageSlot.CurrentDisplayImage.sprite;
        CurrentData.ButtonHoverSound = ButtonHoverSoundSlot.CurrentClip;

        CurrentData.ButtonClickImage = ButtonClickImageSlot.CurrentDisplayImage.sprite;
        CurrentData.ButtonClickSound = ButtonClickSoundSlot.CurrentClip;

        //Card sounds
        CurrentData.CardHoverSound = CardHoverSoundSlot.CurrentClip;
        CurrentData.CardSelectSound = CardSelectSoundSlot.CurrentClip;
        CurrentData.CardUseSound = CardUseSoundSlot.CurrentClip;
        CurrentData.CardDestroySound = CardDestroySoundSlot.CurrentClip;
        CurrentData.CardClearAllSound = CardClearAllSoundSlot.CurrentClip;
        CurrentData.CardCancelSound = CardCancelSoundSlot.CurrentClip;
        CurrentData.CardDrawSound = CardDrawSoundSlot.CurrentClip;

        CurrentData.FontSize = FontSizeSelector.SelectedSize;

        // Every field in CurrentData is serialised together, so the file holds the full settings
        // set, not only the ones changed.
        string json =  CurrentData.ToJSON().ToString();

        // File.WriteAllText replaces any existing file and throws if the Misc folder does not
        // exist.
        System.IO.File.WriteAllText(Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//Misc/MiscData.json", json);
    }
}
