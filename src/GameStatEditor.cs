/*
 * Edits a GameStat: icon, description, gain and lose sounds, and the font style used for its name
 * and description. Show creates a named stat with the default icon when given null, fills the
 * controls, and wires the three font selectors so each change updates the stat and restyles the
 * text through RefreshFont. Confirm copies every control back into the stat and passes it to the
 * callback.
 */
using System;
using TMPro;
using UnityEngine;

public class GameStatEditor : InternalEditorBase
{
    public static GameStatEditor Instance;

    protected Action<GameStat> OnComplete;

    protected GameStat CurrentStat;

    [SerializeField]
    protected AudioSlotUI GainSoundSlot;

    [SerializeField]
    protected AudioSlotUI LoseSoundSlot;

    [SerializeField]
    protected TMP_InputField DescriptionField;

    public FontSelectorUI FontSelector;
    public ColorSelectorUI FontColorSelector;
    public FontSizeSelectorUI FontSizeSelector;

    void Awake()
    {
        Instance = this;

        gameObject.SetActive(false);
    }

    public void Show(GameStat currentStat, Action<GameStat> onComplete)
    {
        Show();

        CurrentStat = currentStat;

        if(CurrentStat == null)
        {
            CurrentStat = new GameStat();

            // A random suffix from 0 to 9998 is appended; two new stats can get the same name.
            CurrentStat.Name = DefaultName + UnityEngine.Random.Range(0, 9999);

            CurrentStat.Icon = DefaultIcon;
        }

        OnComplete = onComplete;

        NameLabel.text = CurrentStat.Name;

        IconSlot.CurrentDisplayImage.sprite = CurrentStat.Icon;

        DescriptionField.text = CurrentStat.Description;

        GainSoundSlot.SetInfo(CurrentStat.GainSound);

        LoseSoundSlot.SetInfo(CurrentStat.LoseSound);

        // FontIndex is used directly as an index into AvailableFonts, so it has to be in range for
        // that list.
        FontSelector.SetInfo(CORE.Instance.AvailableFonts[CurrentStat.FontIndex], () =>
        {
            CurrentStat.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);

            RefreshFont();
        });

        FontColorSelector.SetInfo(CurrentStat.FontColor, () =>
        {
            CurrentStat.FontColor = FontColorSelector.SelectedColor;

            RefreshFont();
        });

        FontSizeSelector.SetInfo(CurrentStat.FontSize, () =>
        {
            CurrentStat.FontSize = FontSizeSelector.SelectedSize;

            RefreshFont();
        });

        // Applies the loaded font, colour and size now, since the selector callbacks are set up
        // for later changes.
        RefreshFont();
    }

    public void RefreshFont()
    {
        // The description field is styled from CurrentStat first, and the name label copies its
        // font and colour from it.
        DescriptionField.fontAsset = CORE.Instance.AvailableFonts[CurrentStat.FontIndex];

        DescriptionField.textComponent.color = CurrentStat.FontColor;

        NameLabel.font = DescriptionField.fontAsset;

        NameLabel.color = DescriptionField.textComponent.color;

        DescriptionField.textComponent.fontSize = CurrentStat.FontSize;

        NameLabel.fontSize = CurrentStat.FontSize;
    }

    public override void Confirm()
    {
        // base.Confirm runs before the controls are read back.
        base.Confirm();

        CurrentStat.Icon = IconSlot.CurrentDisplayImage.sprite;

        CurrentStat.Description = DescriptionField.text;

        CurrentStat.LoseSound = LoseSoundSlot.CurrentClip;

        CurrentStat.GainSound = GainSoundSlot.CurrentClip;

        // The index is recovered from the font the selector's label now shows.
        CurrentStat.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);

        CurrentStat.FontColor = FontColorSelector.SelectedColor;

        CurrentStat.FontSize = FontSizeSelector.SelectedSize;

        // The same GameStat object is handed back, so a caller that passed one in sees it changed
        // in place.
        OnComplete?.Invoke(CurrentStat);
    }
}
