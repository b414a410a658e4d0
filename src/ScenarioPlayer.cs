/*
 * Plays a scenario one scene at a time. Show activates the player and enters the scenario's start
 * scene. SetScene swaps the video or background, the text, font, color, label position, sounds and
 * music, then runs the scene's start actions. Win and Lose jump to the scenario's win or lose
 * scene. Update shows the loading object whenever the video is not prepared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;
using UnityEngine.Video;

public class ScenarioPlayer : MonoBehaviour
{
    public static ScenarioPlayer Instance;
    public Scenario CurrentScenario;

    public GameScene CurrentScene;

    [SerializeField] Image BackgroundImage;
    [SerializeField] VideoPlayer VIDPlayer;
    [SerializeField] TextMeshProUGUI Label;
    [SerializeField]
    GameObject VideoLoadingObject;
    void Awake()
    {
        Instance = this;
        this.gameObject.SetActive(false);
    }

    public void Show(Scenario scenario)
    {
        this.gameObject.SetActive(true);
        CurrentScenario = scenario;
        SetScene(scenario.StartScene);
    }

    private void Update()
    {
        // SetActive is called only when the state flips, not on every frame.
        if (VIDPlayer.isPrepared)
        {
            if (VideoLoadingObject.activeInHierarchy)
            {
            VideoLoadingObject.SetActive(false);

            }
        }
        else
        {
            if (!VideoLoadingObject.activeInHierarchy)
            {
                VideoLoadingObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A missing scene, such as a start, win or lose scene left empty, keeps the current one.
    /// </summary>
    public void SetScene(GameScene scene)
    {
        if (scene == null) { return; }
        CurrentScene = scene;
        if (CurrentScene.BackgroundVideo != null && !string.IsNullOrEmpty(CurrentScene.BackgroundVideo.Path))
        {
            VIDPlayer.gameObject.SetActive(true);
            VIDPlayer.url = CurrentScene.BackgroundVideo.Path;
            VIDPlayer.isLooping = CurrentScene.BackgroundVideo.IsLoop;
            // Prepare starts loading the URL, and Update keeps the loading object visible until
            // isPrepared turns true.
            VIDPlayer.Prepare();
        }
        else
        {
            VIDPlayer.gameObject.SetActive(false);
        }

        BackgroundImage.sprite = CurrentScene.Background;
        Label.text = CurrentScene.Description;
        Label.font = CORE.Instance.AvailableFonts[CurrentScene.FontIndex];
        Label.color = CurrentScene.FontColor;
        float xOffset = CurrentScene.OffsetX / 100f;
        float yOffset = CurrentScene.OffsetY / 100f;
        // OffsetX is divided by 100 and then multiplied by a hundredth of the background width.
        // For example, OffsetX 50 with a width of 800 gives 0.5 × 8 = 4 units from the
        // background's position.
        xOffset *= BackgroundImage.rectTransform.sizeDelta.x / 100;
        yOffset *= BackgroundImage.rectTransform.sizeDelta.y / 100;
        Label.transform.position = BackgroundImage.transform.position + new Vector3(xOffset, yOffset);
        AudioControl.Instance.Play(scene.EntrySound);
        // When the scene has no music, whatever music was already playing keeps playing.
        if (CurrentScene.Music != null)
        {
        AudioControl.Instance.SetMusic(CurrentScene.Music.name);

        }
        CurrentScene.OnStartActions.ForEach(x => x.Execute());
    }
    public void Win()
    {
        if (CurrentScenario == null) { return; }
        SetScene(CurrentScenario.WinScene);
    }
    public void Lose()
    {
        if (CurrentScenario == null) { return; }
        SetScene(CurrentScenario.LoseScene);
    }
}
