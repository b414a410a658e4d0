/*
 * Edits a Scenario in a window. Show loads the given scenario into the fields and slots, or a new
 * one with a generated name and the default icon. Confirm writes the fields back into that same
 * object and then passes it to the completion callback.
 */
using SFB;
using SimpleJSON;
using System;
using System.Collections.Generic;
using TinyJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class ScenarioEditor : InternalEditorBase
{
    public static ScenarioEditor Instance;
    protected System.Action<Scenario> OnComplete;
    protected Scenario CurrentScenario;

    [SerializeField]
    protected AudioSlotUI ThemeMusicSlot;
    [SerializeField]
    protected TMP_InputField DescriptionField;

    public SceneSlotUI StartScene;
    public SceneSlotUI WinScene;
    public SceneSlotUI LoseScene;

    public ListSlotBaseUI TagList;

    private void Awake()
    {
        Instance = this;
        this.gameObject.SetActive(false);
    }

    public void Show(Scenario currentScenario, System.Action<Scenario> onComplete)
    {
        Show();
        // The given scenario is edited in place, so Confirm changes the caller's own object.
        CurrentScenario = currentScenario;
        if (CurrentScenario == null)
        {
            CurrentScenario = new Scenario();
            // Random.Range with ints excludes its upper bound, so DefaultName gets a suffix from 0
            // to 9998, and two new scenarios can get the same name.
            CurrentScenario.Name = DefaultName + UnityEngine.Random.Range(0, 9999);
            CurrentScenario.Icon = DefaultIcon;
        }
        OnComplete = onComplete;
        NameLabel.text = CurrentScenario.Name;
        IconSlot.CurrentDisplayImage.sprite = CurrentScenario.Icon;
        DescriptionField.text = CurrentScenario.Description;
        ThemeMusicSlot.SetInfo(CurrentScenario.ThemeMusic);

        StartScene.SetScene(CurrentScenario.StartScene);
        WinScene.SetScene(CurrentScenario.WinScene);
        LoseScene.SetScene(CurrentScenario.LoseScene);

        // The callback copies TagList's output into the scenario whenever TagList invokes it, not
        // only on Confirm.
        TagList.SetInfo(CurrentScenario.Tags, () =>
        {
            CurrentScenario.Tags.Clear();
            CurrentScenario.Tags.AddRange(TagList.Output);
        });
    } 

    public override void Confirm()
    {
        base.Confirm();
        CurrentScenario.Icon = IconSlot.CurrentDisplayImage.sprite;
        CurrentScenario.Description = DescriptionField.text;
        CurrentScenario.ThemeMusic = ThemeMusicSlot.CurrentClip;
        CurrentScenario.StartScene = StartScene.CurrentScene;
        CurrentScenario.WinScene = WinScene.CurrentScene;
        CurrentScenario.LoseScene = LoseScene.CurrentScene;

        // Tags are copied again here, so the scenario ends with TagList's final output even if the
        // callback never ran.
        CurrentScenario.Tags.Clear();
        CurrentScenario.Tags.AddRange(TagList.Output);

        OnComplete?.Invoke(CurrentScenario);
    }

   
}
