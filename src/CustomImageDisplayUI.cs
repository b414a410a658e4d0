using UnityEngine;

/// <summary>
/// Displays one sprite in a list tile and reports the tile to the image picker when it is clicked.
/// </summary>
public class CustomImageDisplayUI : CustomDisplayUI
{
    public Sprite CurrentSprite;

    public override string GetName()
    {
        return CurrentSprite.name;
    }

    public void SetImage(Sprite sprite)
    {
        CurrentSprite = sprite;

        DisplayImage.sprite = CurrentSprite == null? CORE.Instance.EmptyIcon : CurrentSprite;
        // Resetting the color to white also clears any yellow selection tint left on a reused
        // tile.
        DisplayImage.color = Color.white;
    }

    public override void Select()
    {
        PickCustomImageUI.Instance.Select(this);
    }
}
