/*
 * Edits a GameScene: background image, description text and its offset over the background, music,
 * soundscape and entry sound, font style, tags, start actions, background video and the following
 * scene. Show creates a named scene when given null, fills the controls, and wires the selectors
 * and lists to write changes into the scene at once. RefreshFont styles the description and
 * positions it from the offset fields. Confirm copies every control back into the scene, then
 * passes it to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class GameSceneEditor : InternalEditorBase
{
    public static GameSceneEditor Instance;

    protected Action<GameScene> OnComplete;

    protected GameScene CurrentScene;

    [SerializeField]
    protected AudioSlotUI BackgroundMusicSlot;

    [SerializeField]
    protected AudioSlotUI SoundscapeSlot;

    [SerializeField]
    protected AudioSlotUI EntrySoundSlot;

    [SerializeField]
    protected TMP_InputField DescriptionField;

    [SerializeField]
    protected TMP_InputField OffsetXField;

    [SerializeField]
    protected TMP_InputField OffsetYField;

    public FontSelectorUI FontSelector;
    public ColorSelectorUI FontColorSelector;
    public FontSizeSelectorUI FontSizeSelector;

    public ListSlotBaseUI TagList;
    public ListSlotGameActionsUI OnUseActionList;

    public VideoSlotUI VideoSlot;

    public SceneSlotUI NextSceneSlot;

    void Awake()
    {
        Instance = this;

        gameObject.SetActive(false);
    }

    public void Show(GameScene currentScene, Action<GameScene> onComplete)
    {
        Show();

        CurrentScene = currentScene;

        if (CurrentScene == null)
        {
            CurrentScene = new GameScene();

            // A random suffix from 0 to 9998 is appended; names can repeat.
            CurrentScene.Name = DefaultName + UnityEngine.Random.Range(0, 9999);

            CurrentScene.Background = DefaultIcon;
        }

        OnComplete = onComplete;

        NameLabel.text = CurrentScene.Name;

        // IconSlot shows the scene's background here.
        IconSlot.CurrentDisplayImage.sprite = CurrentScene.Background;

        DescriptionField.text = CurrentScene.Description;

        OffsetXField.text = CurrentScene.OffsetX.ToString();

        OffsetYField.text = CurrentScene.OffsetY.ToString();

        BackgroundMusicSlot.SetInfo(CurrentScene.Music);

        SoundscapeSlot.SetInfo(CurrentScene.Soundscape);

        EntrySoundSlot.SetInfo(CurrentScene.EntrySound);

        // FontIndex is used directly as an index into AvailableFonts, so it has to be in range for
        // that list.
        FontSelector.SetInfo(CORE.Instance.AvailableFonts[CurrentScene.FontIndex], () =>
        {
            CurrentScene.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);

            RefreshFont();
        });

        FontColorSelector.SetInfo(CurrentScene.FontColor, () =>
        {
            CurrentScene.FontColor = FontColorSelector.SelectedColor;

            RefreshFont();
        });

        FontSizeSelector.SetInfo(CurrentScene.FontSize, () =>
        {
            CurrentScene.FontSize = FontSizeSelector.SelectedSize;

            RefreshFont();
        });

        // Applies the loaded style and offsets now, since the selector callbacks are set up for
        // later changes.
        RefreshFont();

        TagList.SetInfo(CurrentScene.Tags, () =>
        {
            CurrentScene.Tags.Clear();

            CurrentScene.Tags.AddRange(TagList.Output);
        });

        OnUseActionList.SetInfo(CurrentScene.OnStartActions, () =>
        {
            CurrentScene.OnStartActions.Clear();

            CurrentScene.OnStartActions.AddRange(OnUseActionList.ActionsOutput);
        });

        VideoSlot.SetInfo(CurrentScene.BackgroundVideo);

        // Null or empty means no next scene; otherwise the scene is looked up by name.
        if (String.IsNullOrEmpty(CurrentScene.NextSceneName))
        {
            NextSceneSlot.SetScene(null);
        }
        else
        {
            NextSceneSlot.SetScene(ResourcesLoader.Instance.GetGameScene(CurrentScene.NextSceneName));
        }
    }

    public void RefreshFont()
    {
        // Offsets are read from the text fields, not from CurrentScene, so a typed offset moves
        // the text only when this method runs.
        DescriptionField.fontAsset = CORE.Instance.AvailableFonts[CurrentScene.FontIndex];

        DescriptionField.textComponent.color = CurrentScene.FontColor;

        DescriptionField.textComponent.fontSize = CurrentScene.FontSize;

        float offsetX = 0;
        // TryParse leaves 0 when the text does not parse, so unreadable input puts no offset on
        // that axis.
        float.TryParse(OffsetXField.text, out offsetX);

        float offsetY = 0;
        float.TryParse(OffsetYField.text, out offsetY);

        offsetX = offsetX / 100f;

        offsetY = offsetY / 100f;

        // The value is scaled by both divisions: text 50 with a sizeDelta width of 400 gives
        // 50/100 = 0.5, then 0.5 × (400/100) = 2.
        offsetX = offsetX * (IconSlot.GetComponent<RectTransform>().sizeDelta.x / 100f);

        offsetY = offsetY * (IconSlot.GetComponent<RectTransform>().sizeDelta.y / 100f);

        // The result is added to the background slot's world position, so the text moves with that
        // slot.
        DescriptionField.transform.position = IconSlot.transform.position + new Vector3(offsetX, offsetY, 0);
    }

    public override void Confirm()
    {
        base.Confirm();

        CurrentScene.Background = IconSlot.CurrentDisplayImage.sprite;

        CurrentScene.Description = DescriptionField.text;

        CurrentScene.Music = BackgroundMusicSlot.CurrentClip;

        CurrentScene.Soundscape = SoundscapeSlot.CurrentClip;

        CurrentScene.EntrySound = EntrySoundSlot.CurrentClip;

        // The index is recovered from the font the selector's label now shows.
        CurrentScene.FontIndex = CORE.Instance.AvailableFonts.IndexOf(FontSelector.FontLabel.font);

        CurrentScene.FontColor = FontColorSelector.SelectedColor;

        CurrentScene.FontSize = FontSizeSelector.SelectedSize;

        CurrentScene.Tags.Clear();

        CurrentScene.Tags.AddRange(TagList.Output);

        CurrentScene.OnStartActions.Clear();

        CurrentScene.OnStartActions.AddRange(OnUseActionList.ActionsOutput);

        CurrentScene.BackgroundVideo = VideoSlot.CurrentInstance;

        // Stores an empty string when no scene is chosen, the case Show checks for.
        CurrentScene.NextSceneName = NextSceneSlot.CurrentScene == null ? "" : NextSceneSlot.CurrentScene.Name;

        // On a failed parse TryParse writes 0 into the field, so unreadable offset text is saved
        // as 0.
        float.TryParse(OffsetXField.text, out CurrentScene.OffsetX);

        float.TryParse(OffsetYField.text, out CurrentScene.OffsetY);

        // The callback runs last, after base.Confirm and all copies back into the scene.
        OnComplete?.Invoke(CurrentScene);
    }
}
