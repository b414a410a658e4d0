/*
 * Dresses the main menu from the loaded ContentPlayer.MiscData and sends New Game to the right
 * screen. Start copies the music, background, title text, font and color. It then gives every
 * button the idle, hover and pressed sprites, and puts the title's font and color on the button's
 * label. The sound handlers pass the configured clip's name to AudioControl, or null when no clip
 * is set. NewGame branches on how many custom scenarios ResourcesLoader holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CPMainMenuUI : MonoBehaviour
{
    [SerializeField] private Image Background;
    [SerializeField] private TextMeshProUGUI Title;
    [SerializeField] private Button[] Buttons;

    private void Start()
    {
        AudioControl.Instance.SetMusic(ContentPlayer.MiscData.MainMenuMusic?.name, 1f);
        Background.sprite = ContentPlayer.MiscData.MainMenuBackground;
        Title.text = ContentPlayer.MiscData.Name;
        Title.font = CORE.Instance.AvailableFonts[ContentPlayer.MiscData.FontIndex];
        Title.color = ContentPlayer.MiscData.FontColor;
        foreach (var item in Buttons)
        {
            item.image.sprite = ContentPlayer.MiscData.ButtonIdleImage;
            item.spriteState = new SpriteState()
            {
                highlightedSprite = ContentPlayer.MiscData.ButtonHoverImage,
                pressedSprite = ContentPlayer.MiscData.ButtonClickImage
            };
            // Each button's first child must carry a TextMeshProUGUI, so that its label can match
            // the title's font and color set above.
            item.transform.GetChild(0).GetComponent<TextMeshProUGUI>().font = Title.font;
            item.transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = Title.color;
        }
    }

    public void PlayHoverSound()
    {
        AudioControl.Instance.Play(ContentPlayer.MiscData.ButtonHoverSound?.name);
    }
    
    public void PlayClickSound()
    {
        AudioControl.Instance.Play(ContentPlayer.MiscData.ButtonClickSound?.name);
    }

    public void NewGame()
    {
        // The menu is hidden only once there is a scenario to play, so it stays behind the error
        // window.
        if (ResourcesLoader.Instance.CustomScenarios.Count == 0)
        {
            WarningWindowUI.Instance.Show("ERROR: No Scenarios To Play!",null,"Confirm",null,"Skip",true);
            return;
        }
        this.gameObject.SetActive(false);
        // With exactly one scenario the gallery is skipped and that scenario plays at once; with
        // two or more, all of them are listed in the dictionary's value order.
        if (ResourcesLoader.Instance.CustomScenarios.Count == 1)
        {
            ScenarioPlayer.Instance.Show(ResourcesLoader.Instance.CustomScenarios.Values.ToList()[0]);
            return;
        }
        ScenarioGallery.Instance.Show(ResourcesLoader.Instance.CustomScenarios.Values.ToList());
    }
}
