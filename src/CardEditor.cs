/*
 * Edits a card's name, images, text style, tags and on-use actions in one window, then hands the
 * finished card back to the caller. Show either adopts the given card or builds a default one,
 * then fills every widget from it. It registers change callbacks that write each selector's value
 * straight into CurrentCard and redraw the preview. Confirm reads every widget back into the card
 * and passes it to the callback that Show stored. Only one editor is expected, reached through
 * Instance, and Show must run before Confirm so that CurrentCard and OnComplete are set.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardEditor : InternalEditorBase
{
    public static CardEditor Instance;
    protected System.Action<Card> OnComplete;
    protected Card CurrentCard;

    [SerializeField] protected TMP_InputField DescriptionField;
    public ImageSlotUI BackgroundSlot;
    public ImageSlotUI CardbackSlot;

    public Sprite DefaultBackground, DefaultCardback;

    public FontSelectorUI FontSelector;
    public ColorSelectorUI FontColorSelector;
    public FontSizeSelectorUI FontSizeSelector;
    public ListSlotBaseUI TagList;
    public ListSlotGameActionsUI OnUseActionList;

    private void Awake()
    {
        // Registers the singleton and then hides the window, so it stays invisible until Show is
        // called.
        Instance = this;

        this.gameObject.SetActive(false);
    }

    public void Show(Card currentCard, System.Action<Card> onComplete)
    {
        base.Show();

        CurrentCard = currentCard;

        // A null card means a new card. It gets the default name plus a random number from 0 to
        // 9998, because the integer Random.Range excludes its upper bound, and it also gets the
        // default icon and images.
        if (CurrentCard == null)
        {
            CurrentCard = new Card();
            CurrentCard.Name = DefaultName+Random.Range(0,9999).ToString();
            CurrentCard.Icon = DefaultIcon;

            CurrentCard.CardTheme = DefaultBackground;
            CurrentCard.CardBack = DefaultCardback;
        }

        OnComplete = onComplete;

        NameLabel.text = CurrentCard.Name;
        IconSlot.CurrentDisplayImage.sprite = CurrentCard.Icon;
        BackgroundSlot.CurrentDisplayImage.sprite = CurrentCard.CardTheme;
        CardbackSlot.CurrentDisplayImage.sprite = CurrentCard.CardBack;

        DescriptionField.text = CurrentCard.Description;


        // FontIndex must be a valid index into AvailableFonts. The callback maps the selector's
        // font back to an index with IndexOf, so the card stores a position in the list rather
        // than the font itself.
        FontSelector.SetInfo(CORE.Instance.AvailableFonts[CurrentCard.FontIndex], () =>
        {
            CurrentCard.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);
            RefreshFont();
        });

        FontColorSelector.SetInfo(CurrentCard.FontColor,()=> {
            CurrentCard.FontColor = FontColorSelector.SelectedColor;
            RefreshFont();
        });

        FontSizeSelector.SetInfo(CurrentCard.FontSize,()=> {
            CurrentCard.FontSize = FontSizeSelector.SelectedSize;
            RefreshFont();
        });

        RefreshFont();

        // Each list callback clears the card's own list and refills it from the widget's output.
        // The card keeps the same list objects and they always mirror the current widget contents.
        TagList.SetInfo(CurrentCard.Tags, () =>
        {
            CurrentCard.Tags.Clear();
            CurrentCard.Tags.AddRange(TagList.Output);
        });

        OnUseActionList.SetInfo(CurrentCard.OnUseActions, () =>
        {
            CurrentCard.OnUseActions.Clear();
            CurrentCard.OnUseActions.AddRange(OnUseActionList.ActionsOutput);
        });
    }

    public void RefreshFont()
    {
        // The name label previews the card's font, color and size so that edits are visible right
        // away.
        NameLabel.font = CORE.Instance.AvailableFonts[CurrentCard.FontIndex]; NameLabel.color = CurrentCard.FontColor;
        NameLabel.fontSize = CurrentCard.FontSize;

        DescriptionField.fontAsset = NameLabel.font;
        DescriptionField.textComponent.color = CurrentCard.FontColor;
        DescriptionField.textComponent.fontSize = CurrentCard.FontSize;
        // The text component and the input field's pointSize are both set, so the displayed size
        // and the field's own size setting agree.
        DescriptionField.pointSize = CurrentCard.FontSize;
    }

    public override void Confirm()
    {
        // Every widget is read back here even though the callbacks already updated some values.
        // Icon, description and the two images are only copied at this point.
        base.Confirm();

        CurrentCard.Icon = IconSlot.CurrentDisplayImage.sprite;
        CurrentCard.Description = DescriptionField.text;

        CurrentCard.CardTheme = BackgroundSlot.CurrentDisplayImage.sprite;
        CurrentCard.CardBack = CardbackSlot.CurrentDisplayImage.sprite;

        CurrentCard.FontIndex=CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);
        CurrentCard.FontColor=FontColorSelector.SelectedColor;
        CurrentCard.FontSize = FontSizeSelector.SelectedSize;

        CurrentCard.Tags.Clear();
        CurrentCard.Tags.AddRange(TagList.Output);

        CurrentCard.OnUseActions.Clear();
        CurrentCard.OnUseActions.AddRange(OnUseActionList.ActionsOutput);

        // The callback receives the same Card object that Show was given, or the new one it built.
        OnComplete?.Invoke(CurrentCard);
    }
}
