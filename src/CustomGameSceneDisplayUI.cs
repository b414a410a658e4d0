using TMPro;
using UnityEngine;

/// <summary>
/// Displays a game scene in a list tile with its name and background image. A click reports the
/// tile to the scene picker.
/// </summary>
public class CustomGameSceneDisplayUI : CustomDisplayUI
{
    public GameScene CurrentScene;
    public TextMeshProUGUI Label;

    public override string GetName()
    {
        return CurrentScene.Name;
    }

    public void SetInfo(GameScene gameScene)
    {
        CurrentScene = gameScene;

        Label.text = CurrentScene == null ? "Empty" : gameScene.Name;
        // A null scene shows the shared empty icon instead of a background.
        DisplayImage.sprite = CurrentScene == null ? CORE.Instance.EmptyIcon : CurrentScene.Background;
    }

    public override void Select()
    {
        PickCustomSceneUI.Instance.Select(this);
    }
}
