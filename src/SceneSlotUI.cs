/*
 * A clickable slot that holds one GameScene. A click opens the custom scene picker, and the chosen
 * scene is shown by its background and name; a null scene shows CORE's empty icon and the text
 * Empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
public class SceneSlotUI : MonoBehaviour, IPointerClickHandler
{
    public Image CurrentDisplayImage;
    public TMPro.TextMeshProUGUI TitleLabel;

    public GameScene CurrentScene;

    public void Activate()
    {
        PickCustomSceneUI.Instance.Show((scene) => { SetScene(scene); }, "Pick a custom scene:");
        }

    public void SetScene(GameScene currentScene)
    {
        CurrentScene = currentScene;

        if (CurrentScene == null)
        {
            CurrentDisplayImage.sprite = CORE.Instance.EmptyIcon;
            TitleLabel.text = "Empty";
            return;
        }

        CurrentDisplayImage.sprite = CurrentScene.Background;
        TitleLabel.text=CurrentScene.Name;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Activate();
    }
}
