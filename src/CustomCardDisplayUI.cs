/*
 * Displays a card in a selectable list tile with its name, description, icon, theme image and text
 * style. Selecting the tile reports it to the card picker window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CustomCardDisplayUI : CustomDisplayUI
{
    public Card CurrentCard;
    public TextMeshProUGUI Label, DescriptionLabel;

    public Image BackgroundImage;

    public override string GetName()
    {
        return CurrentCard.Name;
    }

    public void SetInfo(Card card)
    {
        CurrentCard = card;

        // A null card shows placeholder text, the empty icon and no background.
        Label.text = card == null ? "Empty" : card.Name;
        DescriptionLabel.text = card == null ? "--" : card.Description;
        
        DisplayImage.sprite = card == null ? CORE.Instance.EmptyIcon : card.Icon;
        BackgroundImage.sprite = card == null ? null : card.CardTheme;

        // The font and color are only applied for a real card, so a tile set to null keeps
        // whatever style it had before.
        if (CurrentCard != null)
        {
            Label.font = CORE.Instance.AvailableFonts[CurrentCard.FontIndex]; Label.color = CurrentCard.FontColor;
            DescriptionLabel.font = CORE.Instance.AvailableFonts[CurrentCard.FontIndex]; DescriptionLabel.color = CurrentCard.FontColor;
        }
    }

    public override void Select()
    {
        // The base selection runs before the tile reports itself to the card picker.
        base.Select();
        PickCustomCardUI.Instance.Select(this);
    }
}
