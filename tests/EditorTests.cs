/*
 * Drives the game's content editors through a TestScene's text commands ("call", "click", "key",
 * "type") and then checks both the live objects, found by slash-separated paths, and the JSON
 * files the editors write into the scene's content folder. Each test opens its own TestScene in a
 * using block, so the scene is disposed when the test ends. Run feeds commands in order, and
 * Field, Text, Read and ReadNew read back an input field, a label or a saved entry. Commands must
 * keep their order: a picker is shown and an entry selected before an editor opens on it, and a
 * type picker's Confirm fills the editor that opened it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The action and condition lists, the content editors and their slots, through the example's commands.</summary>
public class EditorTests
{
    /// <summary>
    /// Sends each command to the scene in turn and asserts that its output lacks "Cannot do". A
    /// command the scene rejects therefore fails the test at that step, rather than surfacing later
    /// as a puzzling assert.
    /// </summary>
    static void Run(TestScene scene, params string[] lines)
    {
        foreach (string line in lines)
        {
            string output = scene.Run(line);
            Assert.DoesNotContain("Cannot do", output);
        }
    }

    static GameObject Find(string path) => Commands.Find(path);

    /// <summary>
    /// Reads the TMP_InputField text on the object at the path; Text does the same for a
    /// TextMeshProUGUI label.
    /// </summary>
    static string Field(string path) => Find(path).GetComponent<TMP_InputField>().text;

    static string Text(string path) => Find(path).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// Parses Content/folder/name.json; File.ReadAllText throws FileNotFoundException if the editor
    /// wrote the entry under a different name.
    /// </summary>
    static JsonNode Read(TestScene scene, string folder, string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(scene.Content, folder, name + ".json")));

    /// <summary>The one file in the folder whose name starts so (a new entry gets a random number).</summary>
    static JsonNode ReadNew(TestScene scene, string folder, string prefix) => JsonNode.Parse(File.ReadAllText(Directory.GetFiles(Path.Combine(scene.Content, folder), prefix + "*.json").Single()));

    [Fact]
    public void ActionListAddsModifiesAndDeletesRows()
    {
        using TestScene scene = new TestScene();
        // Opens the card picker, selects its first entry (Gold Coin, as the final read shows) and
        // opens CardEditor with E. CreateNew on the on-use action list then opens the action-type
        // picker.
        Run(scene, "call PickCustomCardUI Show", "click PickCustomCardUI/Container/0", "key E", "call CardEditor/OnUseActionList CreateNew");
        // The action-type picker has one entry per CORE.Instance.GameActions, with no extra empty
        // slot.
        Assert.Equal(CORE.Instance.GameActions.Count, Find("PickGameActionWindowUI/Container").transform.childCount);

        // Add Stat; its Stat field has a pick button that opens the stat picker (empty slot, Gold, Health).
        Run(scene, "click PickGameActionWindowUI/Container/1", "key Return",
            "click GameActionEditorUI/ParameterContainer/0", "click PickCustomStatWindowUI/Container/0", "call PickCustomStatWindowUI Confirm");
        // The first pick above took the empty slot; picking again with index 2 (Health) replaces
        // it, so the last confirmed pick wins.
        Run(scene, "click GameActionEditorUI/ParameterContainer/0", "click PickCustomStatWindowUI/Container/2", "call PickCustomStatWindowUI Confirm");
        Assert.Equal("Health", Field("GameActionEditorUI/ParameterContainer/0/InputField"));
        // With no field selected Tab goes to the first field, then on to the next.
        Run(scene, "key Tab");
        Assert.Same(Find("GameActionEditorUI/ParameterContainer/0/InputField"), EventSystem.current.currentSelectedGameObject);
        Run(scene, "key Tab");
        Assert.Same(Find("GameActionEditorUI/ParameterContainer/1/InputField"), EventSystem.current.currentSelectedGameObject);
        // Return confirms the action editor and goes back to CardEditor.
        Run(scene, "type GameActionEditorUI/ParameterContainer/1/InputField 2", "key Return");
        Assert.True(Find("CardEditor").activeSelf);
        // Two rows: the card's shipped action, whose amount is 5 as Modify shows below, and the
        // new Health 2 row.
        Assert.Equal(2, Find("CardEditor/OnUseActionList/Container").transform.childCount);

        // Modify prefills the row's values; Delete of the last row selects the one before it.
        Run(scene, "click CardEditor/OnUseActionList/Container/0", "call CardEditor/OnUseActionList ModifySelected");
        Assert.Equal("5", Field("GameActionEditorUI/ParameterContainer/1/InputField"));
        // Sets the first row's amount to 6 and deletes the second row (Health 2), so a single row
        // remains.
        Run(scene, "type GameActionEditorUI/ParameterContainer/1/InputField 6", "key Return",
            "click CardEditor/OnUseActionList/Container/1", "call CardEditor/OnUseActionList DeleteSelected");
        // With row 1 of two deleted, the selection falls back to row 0.
        Assert.Same(Find("CardEditor/OnUseActionList/Container/0").GetComponent<ListObjectBaseUI>(), Find("CardEditor/OnUseActionList").GetComponent<ListSlotGameActionsUI>().CurrentObjectSelected);

        // Return now confirms CardEditor, which rewrites Cards/Gold Coin.json; both parameters are
        // saved as strings.
        Run(scene, "key Return");
        JsonArray actions = Read(scene, "Cards", "Gold Coin")["OnUseActions"].AsArray();
        Assert.Single(actions);
        Assert.Equal("[\"Gold\",\"6\"]", actions[0]["ParamValues"].ToJsonString());
    }

    /// <summary>
    /// Runs once for a card's action list and once for an event's start-condition list. type is the
    /// entry index in the type picker: 1 for actions, 0 for conditions.
    /// </summary>
    [Theory]
    [InlineData("PickCustomCardUI", "CardEditor/OnUseActionList", "PickGameActionWindowUI", 1, "GameActionEditorUI", "CardEditor", "Cards", "New Card ", "OnUseActions")]
    [InlineData("PickEventWindowUI", "GameEventEditor/OnUseConditionList", "PickGameConditionWindowUI", 0, "GameConditionEditorUI", "GameEventEditor", "Events", "New Event ", "OnStartConditions")]
    public void TwoRowsOfOneTypeKeepTheirOwnValues(string picker, string list, string typePicker, int type, string typeEditor, string editor, string folder, string newName, string key)
    {
        using TestScene scene = new TestScene();
        // N on a shown picker opens its editor on a new entry.
        Run(scene, "call " + picker + " Show", "key N");
        // Adds two rows of the same type, using the length of the stat's name as the amount (Gold
        // gives 4, Health gives 6). A row that shared or took over the other's values would show
        // up in the saved pairs.
        foreach (string stat in new[] { "Gold", "Health" })
        {
            Run(scene, "call " + list + " CreateNew", "click " + typePicker + "/Container/" + type, "call " + typePicker + " Confirm");
            // Each new row starts with an empty first parameter instead of the previous row's
            // value.
            Assert.Equal("", Field(typeEditor + "/ParameterContainer/0/InputField"));
            Run(scene, "type " + typeEditor + "/ParameterContainer/0/InputField " + stat,
                "type " + typeEditor + "/ParameterContainer/1/InputField " + stat.Length, "call " + typeEditor + " Confirm");
        }
        Run(scene, "call " + editor + " Confirm");

        // The new entry's file is named newName followed by a random number, so ReadNew finds it
        // by prefix.
        JsonArray rows = ReadNew(scene, folder, newName)[key].AsArray();
        Assert.Equal("[\"Gold\",\"4\"]", rows[0]["ParamValues"].ToJsonString());
        Assert.Equal("[\"Health\",\"6\"]", rows[1]["ParamValues"].ToJsonString());
    }

    /// <summary>
    /// Each case gives the picker, editor and folder, a shipped entry, the new-name prefix, the
    /// field holding the icon (null for events), and then pairs of field name and default picture.
    /// Cards add CardTheme with default-background and CardBack with default-cardback.
    /// </summary>
    [Theory]
    [InlineData("PickCustomCardUI", "CardEditor", "Cards", "Gold Coin", "New Card ", "Icon", "CardTheme", "default-background", "CardBack", "default-cardback")]
    [InlineData("PickCustomSceneUI", "GameSceneEditor", "Scenes", "Cave Entrance", "New Scene ", "Background")]
    [InlineData("PickCustomScenarioUI", "ScenarioEditor", "Scenarios", "The Cave", "New Scenario ", "Icon")]
    [InlineData("PickCustomStatWindowUI", "GameStatEditor", "Stats", "Gold", "New Stat ", "Icon")]
    [InlineData("PickEventWindowUI", "GameEventEditor", "Events", "Treasure Found", "New Event ", null)]
    public void EditorsShowAnEntryOrANewOneAndHandOnEveryField(string picker, string editor, string folder, string entry, string newName, string icon, params string[] pictures)
    {
        using TestScene scene = new TestScene();
        // Reads the file before any edit so the round trip can be compared.
        JsonNode shipped = Read(scene, folder, entry);
        Run(scene, "call " + picker + " Show", "click " + picker + "/Container/0", "key E");
        Assert.Equal(entry, Text(editor + "/NameLabel"));
        Run(scene, "call " + editor + " Confirm");
        // Confirming an unchanged entry writes JSON that is deep-equal to the shipped file, so
        // every field is loaded and saved back as it was.
        Assert.True(JsonNode.DeepEquals(shipped, Read(scene, folder, entry)));

        // N opens a fresh entry, and Confirm writes it under the prefixed name.
        Run(scene, "key N", "call " + editor + " Confirm");
        JsonNode created = ReadNew(scene, folder, newName);
        Assert.StartsWith(newName, (string)created["Name"]);
        if (icon != null)
        {
            Assert.Equal("default-icon", (string)created[icon]);
        }
        // pictures is read two at a time: the even index is a field name and the next item is its
        // expected default.
        for (int i = 0; i < pictures.Length; i += 2)
        {
            Assert.Equal(pictures[i + 1], (string)created[pictures[i]]);
        }
    }

    /// <summary>
    /// Runs once with the shipped MiscData.json and once with it deleted by the prepare callback
    /// before the scene loads.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MiscEditorShowsTheFileOrANewOneAndWritesIt(bool shipped)
    {
        using TestScene scene = new TestScene(prepare: content => { if (!shipped) File.Delete(Path.Combine(content, "Misc", "MiscData.json")); });
        // The file is read beforehand only when it exists.
        JsonNode before = shipped ? Read(scene, "Misc", "MiscData") : null;
        Run(scene, "call GameMiscEditor Show");
        // The shipped name appears only when the file is there; otherwise the editor shows a new
        // game.
        Assert.Equal(shipped, Text("GameMiscEditor/NameLabel") == "Cave of Coins");
        Run(scene, "call GameMiscEditor Confirm");

        JsonNode after = Read(scene, "Misc", "MiscData");
        if (shipped)
        {
            Assert.True(JsonNode.DeepEquals(before, after));
        }
        else
        {
            // Without a file, Confirm writes one with a "New Game " name and the default icon.
            Assert.StartsWith("New Game ", (string)after["Name"]);
            Assert.Equal("default-icon", (string)after["Icon"]);
        }
    }

    [Fact]
    public void ImageSoundAndSceneSlotsTakeThePickersChoice()
    {
        using TestScene scene = new TestScene();
        // Image picker: empty slot, broom, button-click, button-hover, button-idle, card-back, ...
        Run(scene, "call PickCustomCardUI Show", "click PickCustomCardUI/Container/0", "key E", "click CardEditor/IconSlot",
            "click PickCustomImageUI/Container/5", "call PickCustomImageUI Confirm");
        // Index 5 is card-back in the order listed above; the slot's display sprite changes as
        // soon as the picker confirms.
        Assert.Equal("card-back", Find("CardEditor/IconSlot/CurrentDisplayImage").GetComponent<Image>().sprite.name);
        Run(scene, "call CardEditor Confirm");
        // The saved Icon is the picked sprite's name.
        Assert.Equal("card-back", (string)Read(scene, "Cards", "Gold Coin")["Icon"]);

        Run(scene, "call PickCustomStatWindowUI Show", "click PickCustomStatWindowUI/Container/0", "key E", "click GameStatEditor/GainSoundSlot",
            "click PickCustomSoundUI/Container/0", "call PickCustomSoundUI Confirm");
        // Entry 0 of the sound picker is the empty slot: the slot label reads "Empty" and
        // GainSound is saved as an empty string.
        Assert.Equal("Empty", Text("GameStatEditor/GainSoundSlot/Label"));
        Run(scene, "call GameStatEditor Confirm");
        Assert.Equal("", (string)Read(scene, "Stats", "Gold")["GainSound"]);

        Run(scene, "call PickCustomScenarioUI Show", "click PickCustomScenarioUI/Container/0", "key E", "click ScenarioEditor/WinScene",
            "click PickCustomSceneUI/Container/0", "call PickCustomSceneUI Confirm");
        // An empty scene slot shows "Empty" and CORE's EmptyIcon and is saved as "".
        Assert.Equal("Empty", Text("ScenarioEditor/WinScene/TitleLabel"));
        Assert.Same(CORE.Instance.EmptyIcon, Find("ScenarioEditor/WinScene/CurrentDisplayImage").GetComponent<Image>().sprite);
        Run(scene, "call ScenarioEditor Confirm");
        Assert.Equal("", (string)Read(scene, "Scenarios", "The Cave")["WinScene"]);
    }

    [Fact]
    public void VideoFontSizeColourAndTagSlotsFillTheScene()
    {
        using TestScene scene = new TestScene();
        // Defeat: font Mono (the last of CORE's three), tags End and Lose.
        Run(scene, "call PickCustomSceneUI Show", "click PickCustomSceneUI/Container/1", "key E", "click GameSceneEditor/VideoSlot");
        // LoadFile reads a path from the console. The first call gets clips/intro.mp4 and the
        // second gets an empty line, which leaves the path field unchanged.
        Console.SetIn(new StringReader("clips/intro.mp4\n\n"));
        Run(scene, "call VideoConfigUI LoadFile", "call VideoConfigUI LoadFile");
        Assert.Equal("clips/intro.mp4", Field("VideoConfigUI/PathField"));
        // The loop toggle is cleared directly, so IsLoop is saved as "False".
        Find("VideoConfigUI/LoopToggle").GetComponent<Toggle>().isOn = false;
        Run(scene, "call VideoConfigUI Confirm");
        Assert.Equal("clips/intro.mp4", Text("GameSceneEditor/VideoSlot/Label"));

        // Toggle steps to the next font, and from Mono, the last of three, it wraps to Serif,
        // saved as FontIndex "0".
        Run(scene, "call GameSceneEditor/FontSelector Toggle");
        Assert.Equal("Serif", Find("GameSceneEditor/FontSelector/FontLabel").GetComponent<TextMeshProUGUI>().font.name);
        // Sets size 24 and colour #123456FF, then adds the tag Dark and deletes the first tag End,
        // leaving Lose followed by Dark.
        Run(scene, "type GameSceneEditor/FontSizeSelector/SizeInput 24", "call GameSceneEditor/FontSizeSelector OnInputChanged",
            "call GameSceneEditor/FontColorSelector Toggle", "type FlexibleColorPicker/HexField #123456FF", "call FlexibleColorPicker Confirm",
            "call GameSceneEditor/TagList CreateNew", "type TextInputWindowUI/InputField Dark", "call TextInputWindowUI Confirm",
            "click GameSceneEditor/TagList/Container/0", "call GameSceneEditor/TagList DeleteSelected");
        Assert.Equal("Lose", Text("GameSceneEditor/TagList/Container/0/Label"));
        Run(scene, "call GameSceneEditor Confirm");

        JsonNode defeat = Read(scene, "Scenes", "Defeat");
        // The video is saved as an object of strings; IsSoundOn stays "True" because nothing
        // changed it.
        Assert.Equal("{\"Path\":\"clips/intro.mp4\",\"IsLoop\":\"False\",\"IsSoundOn\":\"True\"}", defeat["BackgroundVideo"].ToJsonString());
        Assert.Equal("0", (string)defeat["FontIndex"]);
        Assert.Equal("24", (string)defeat["FontSize"]);
        Assert.Equal("#123456FF", (string)defeat["FontColor"]);
        // A new tag is appended after the existing ones.
        Assert.Equal("[\"Lose\",\"Dark\"]", defeat["Tags"].ToJsonString());
    }

    [Fact]
    public void FontSizeThatIsNoNumberPutsTheOldOneBack()
    {
        using TestScene scene = new TestScene();
        // "big" is not a number, so OnInputChanged puts the card's previous size of 18 back into
        // the field, and that is also the value saved.
        Run(scene, "call PickCustomCardUI Show", "click PickCustomCardUI/Container/0", "key E",
            "type CardEditor/FontSizeSelector/SizeInput big", "call CardEditor/FontSizeSelector OnInputChanged");
        Assert.Equal("18", Field("CardEditor/FontSizeSelector/SizeInput"));
        Run(scene, "call CardEditor Confirm");
        Assert.Equal("18", (string)Read(scene, "Cards", "Gold Coin")["FontSize"]);
    }
}
