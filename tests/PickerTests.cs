/*
 * Exercises the content pickers for cards, scenes, scenarios, stats and events, the action and
 * condition pickers, the sound and image pickers and the warning window, using TestScene commands
 * and direct calls on their Instance objects. Checks cover which entries each picker lists, how
 * clicks, Tab, arrows, Return and Escape move and hand on the selection, and how New, Duplicate,
 * Edit, Rename, Delete and F5 change the JSON files in the scene's content folder and reload the
 * list. Several tests use the prepare callback to change the content before the scene loads. The
 * helpers read shown names from a picker's Container and entry names from files through
 * SimpleJSON.
 */
using System.IO;
using System.Linq;
using SimpleJSON;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The content pickers, the sound and image pickers and the warning window, on a copy of the shipped content.</summary>
public class PickerTests
{
    /// <summary>
    /// The shipped card names in file order, which is what the card picker lists when browsing.
    /// </summary>
    static readonly string[] ShippedCards = { "Gold Coin", "Golden Crown", "Healing Potion", "Treasure Map" };

    /// <summary>What each entry of a picker shows: its label, or an image entry's sprite.</summary>
    static string[] Names(string picker)
    {
        // Image entries report their sprite's name and all other entries report the text of their
        // Label child. For that reason the image picker's empty slot reads "empty" while the other
        // pickers show "Empty".
        Transform container = Commands.Find(picker).GetComponent<PickerBaseUI>().Container;
        return Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).GetComponent<CustomImageDisplayUI>() is CustomImageDisplayUI image
            ? image.DisplayImage.sprite.name
            : Commands.Find(picker + "/Container/" + i + "/Label").GetComponent<TMP_Text>().text).ToArray();
    }

    /// <summary>A folder's files without extension, in the loader's order (by path).</summary>
    static string[] FilesIn(string folder)
    {
        // Ordinal sorting gives a culture-independent order; tests prepend the empty slot
        // themselves.
        return Directory.GetFiles(folder).OrderBy(f => f, System.StringComparer.Ordinal).Select(Path.GetFileNameWithoutExtension).ToArray();
    }

    static string CardFile(TestScene scene, string name)
    {
        return Path.Combine(scene.Content, "Cards", name + ".json");
    }

    static string NameIn(string file)
    {
        // Returns the Name stored inside the file, which tests compare with the file name.
        return JSON.Parse(File.ReadAllText(file))["Name"].Value;
    }

    static string SelectedCard()
    {
        // A null CurrentCard is the empty slot and is reported as "Empty".
        return ((CustomCardDisplayUI)PickCustomCardUI.Instance.CurrentSelected).CurrentCard?.Name ?? "Empty";
    }

    [Fact]
    public void BrowseListsTheEntriesWithoutEmptySlotAndConfirmDisabled()
    {
        using TestScene scene = new TestScene();
        // Shown by the command alone, the picker lists only the shipped cards and leaves Confirm
        // disabled.
        scene.Run("call PickCustomCardUI Show");
        Assert.Equal(ShippedCards, Names("PickCustomCardUI"));
        Assert.False(PickCustomCardUI.Instance.ConfirmButton.interactable);
    }

    [Fact]
    public void PickOffersAnEmptySlotFirstAndConfirmHandsOnTheChoice()
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomScenarioUI Show");
        scene.Run("key N");
        // The scenario editor's start-scene slot opens the scene picker with an empty slot first
        // and Confirm enabled.
        scene.Run("click ScenarioEditor/StartScene");
        Assert.Equal(new[] { "Empty", "Cave Entrance", "Defeat", "Victory" }, Names("PickCustomSceneUI"));
        Assert.True(PickCustomSceneUI.Instance.ConfirmButton.interactable);
        // Index 3 is Victory in the list above; Confirm hides the picker and puts the title into
        // the slot.
        scene.Run("click PickCustomSceneUI/Container/3");
        scene.Run("call PickCustomSceneUI Confirm");
        Assert.False(PickCustomSceneUI.Instance.gameObject.activeSelf);
        Assert.Equal("Victory", ScenarioEditor.Instance.StartScene.TitleLabel.text);
    }

    [Fact]
    public void PickingTheEmptyScenarioSlotHandsOnNoScenario()
    {
        using TestScene scene = new TestScene();
        bool picked = false;
        // choice starts out non-null, so Assert.Null shows the callback really passed null, and
        // picked shows that it ran.
        Scenario choice = new Scenario();
        PickCustomScenarioUI.Instance.Show(scenario => { picked = true; choice = scenario; });
        scene.Run("click PickCustomScenarioUI/Container/0");
        scene.Run("call PickCustomScenarioUI Confirm");
        Assert.True(picked);
        Assert.Null(choice);
    }

    [Theory]
    [InlineData("PickCustomCardUI", "CardEditor", "Cards", "New Card ")]
    [InlineData("PickCustomSceneUI", "GameSceneEditor", "Scenes", "New Scene ")]
    [InlineData("PickCustomScenarioUI", "ScenarioEditor", "Scenarios", "New Scenario ")]
    [InlineData("PickCustomStatWindowUI", "GameStatEditor", "Stats", "New Stat ")]
    [InlineData("PickEventWindowUI", "GameEventEditor", "Events", "New Event ")]
    public void NewAndDuplicateWriteTheirFileAndReloadTheList(string picker, string editor, string folder, string defaultName)
    {
        using TestScene scene = new TestScene();
        scene.Run("call " + picker + " Show");
        // N opens the editor on a new entry. Its Confirm writes a file whose name matches its Name
        // field, and the list reloads to include it.
        scene.Run("key N");
        Assert.True(Commands.Find(editor).activeSelf);
        scene.Run("call " + editor + " Confirm");
        string file = Directory.GetFiles(Path.Combine(scene.Content, folder), defaultName + "*.json").Single();
        Assert.Equal(Path.GetFileNameWithoutExtension(file), NameIn(file));
        Assert.Contains(NameIn(file), Names(picker));

        // The first listed entry is duplicated as "Copy of " plus its name, in both the file name
        // and the Name field.
        string first = Names(picker)[0];
        scene.Run("click " + picker + "/Container/0");
        scene.Run("call " + picker + " DuplicateSelected");
        Assert.Equal("Copy of " + first, NameIn(Path.Combine(scene.Content, folder, "Copy of " + first + ".json")));
        Assert.Contains("Copy of " + first, Names(picker));
    }

    [Fact]
    public void DuplicateWritesAnEntryWhosePictureIsMissing()
    {
        using TestScene scene = new TestScene(prepare: content =>
        {
            // Before loading, the Gold stat and the Gold Coin card have their picture names
            // replaced with "lost", a picture that does not exist.
            foreach (string file in new[] { "Stats/Gold.json", "Cards/Gold Coin.json" })
            {
                string path = Path.Combine(content, file);
                File.WriteAllText(path, File.ReadAllText(path).Replace("\"gold-icon\"", "\"lost\"").Replace("\"card-gold-coin\"", "\"lost\""));
            }
        });
        foreach (string picker in new[] { "PickCustomStatWindowUI", "PickCustomCardUI" })
        {
            scene.Run("call " + picker + " Show");
            scene.Run("click " + picker + "/Container/0");
            // Duplicating gives empty output, so no error is printed, and each copy saves its Icon
            // as an empty string.
            Assert.Equal("", scene.Run("call " + picker + " DuplicateSelected"));
        }
        Assert.Equal("", JSON.Parse(File.ReadAllText(Path.Combine(scene.Content, "Stats", "Copy of Gold.json")))["Icon"].Value);
        Assert.Equal("", JSON.Parse(File.ReadAllText(CardFile(scene, "Copy of Gold Coin")))["Icon"].Value);
    }

    [Fact]
    public void EditRewritesTheSelectedEntryAndAChangedNameLeavesNoOldFile()
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomCardUI Show");
        scene.Run("click PickCustomCardUI/Container/0");
        scene.Run("key E");
        scene.Run("type CardEditor/DescriptionField Shiny");
        // The editor shows the name as a label only, so the name changes on the edited entry itself.
        ((CustomCardDisplayUI)PickCustomCardUI.Instance.CurrentSelected).CurrentCard.Name = "Gold Piece";
        scene.Run("call CardEditor Confirm");
        // Saving under the new name removes Gold Coin.json, and the reloaded list shows Gold Piece
        // first (a space sorts before "e" of Golden).
        Assert.False(File.Exists(CardFile(scene, "Gold Coin")));
        Assert.Equal("Shiny", JSON.Parse(File.ReadAllText(CardFile(scene, "Gold Piece")))["Description"].Value);
        Assert.Equal(new[] { "Gold Piece", "Golden Crown", "Healing Potion", "Treasure Map" }, Names("PickCustomCardUI"));
    }

    [Theory]
    [InlineData("call WarningWindowUI Accept", false)]
    [InlineData("key Escape", true)]
    public void DeleteAsksAndRemovesTheFileOnlyWhenAccepted(string answer, bool kept)
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomCardUI Show");
        scene.Run("click PickCustomCardUI/Container/0");
        scene.Run("key Delete");
        // Delete opens the warning; "show" prints the texts on screen in quotes.
        Assert.Contains("\"Delete Gold Coin?\"", scene.Run("show"));
        // Accept deletes the file and the list entry; Escape only hides the window.
        scene.Run(answer);
        Assert.Equal(kept, File.Exists(CardFile(scene, "Gold Coin")));
        Assert.Equal(kept, Names("PickCustomCardUI").Contains("Gold Coin"));
        Assert.False(WarningWindowUI.Instance.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("Ruby", "call WarningWindowUI Accept", false)]
    [InlineData("Ruby", "call WarningWindowUI AdditionalButtonInteraction", true)]
    [InlineData("Gold Coin", "call WarningWindowUI Accept", true)]
    public void RenameMovesTheFileOrKeepsABackup(string newName, string answer, bool oldKept)
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomCardUI Show");
        scene.Run("click PickCustomCardUI/Container/0");
        scene.Run("call PickCustomCardUI RenameSelected");
        scene.Run("type TextInputWindowUI/InputField " + newName);
        // Return also confirms the picker behind the text window; the rename reloads and shows it again.
        scene.Run("key Return");
        // The answer goes to the warning window that the rename opens.
        scene.Run(answer);
        Assert.Equal(newName, NameIn(CardFile(scene, newName)));
        Assert.Equal(oldKept, File.Exists(CardFile(scene, "Gold Coin")));
        Assert.Contains(newName, Names("PickCustomCardUI"));
    }

    [Fact]
    public void ARenameOrEditWhoseFileCannotBeWrittenKeepsTheOldFile()
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomCardUI Show");
        scene.Run("click PickCustomCardUI/Container/0");
        scene.Run("call PickCustomCardUI RenameSelected");
        // The slash makes the path point into a Vault folder that does not exist, so the write
        // fails and the .NET message is printed as output. The old file stays, for renames and for
        // card and scenario edits alike.
        scene.Run("type TextInputWindowUI/InputField Vault/Ruby");
        scene.Run("call TextInputWindowUI Confirm");
        Assert.Contains("Could not find a part of the path", scene.Run("call WarningWindowUI Accept"));
        Assert.True(File.Exists(CardFile(scene, "Gold Coin")));

        // As in the edit test above, the name changes on the edited entry itself.
        scene.Run("key E");
        ((CustomCardDisplayUI)PickCustomCardUI.Instance.CurrentSelected).CurrentCard.Name = "Vault/Gold Piece";
        Assert.Contains("Could not find a part of the path", scene.Run("call CardEditor Confirm"));
        Assert.True(File.Exists(CardFile(scene, "Gold Coin")));

        scene.Run("call PickCustomScenarioUI Show");
        scene.Run("click PickCustomScenarioUI/Container/0");
        scene.Run("key E");
        ((CustomScenarioDisplayUI)PickCustomScenarioUI.Instance.CurrentSelected).CurrentScenario.Name = "Vault/The Cave";
        Assert.Contains("Could not find a part of the path", scene.Run("call ScenarioEditor Confirm"));
        Assert.True(File.Exists(Path.Combine(scene.Content, "Scenarios", "The Cave.json")));
    }

    [Fact]
    public void F5ReloadsTheListFromDisk()
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomCardUI Show");
        // Changes the folder behind the shown picker: adds a Silver Coin copy and deletes Gold
        // Coin. F5 then lists the folder's new contents.
        File.WriteAllText(CardFile(scene, "Silver Coin"), File.ReadAllText(CardFile(scene, "Gold Coin")).Replace("\"Gold Coin\"", "\"Silver Coin\""));
        File.Delete(CardFile(scene, "Gold Coin"));
        scene.Run("key F5");
        Assert.Equal(new[] { "Golden Crown", "Healing Potion", "Silver Coin", "Treasure Map" }, Names("PickCustomCardUI"));
    }

    [Fact]
    public void ZoomStaysBetweenZeroAndTheCap()
    {
        using TestScene scene = new TestScene();
        scene.Run("call PickCustomCardUI Show");
        PickCustomCardUI picker = PickCustomCardUI.Instance;
        // Presses plus ZoomCap + 1 times; the extra press stays at the cap, where each entry is
        // scaled to 2.
        for (int i = 0; i <= picker.ZoomCap; i++)
        {
            scene.Run("key KeypadPlus");
        }
        Assert.Equal(picker.ZoomCap, picker.ZoomLevel);
        Assert.Equal(2f, picker.Container.GetChild(0).localScale.x, 3);
        for (int i = 0; i <= picker.ZoomCap; i++)
        {
            // A negative wheel value on each frame zooms out one level; the extra step stays at 0,
            // where the scale is 1.
            Input.SetAxis("Mouse ScrollWheel", -0.1f);
            scene.Run("frames 1");
        }
        Assert.Equal(0, picker.ZoomLevel);
        Assert.Equal(1f, picker.Container.GetChild(0).localScale.x, 3);
    }

    [Fact]
    public void TabAndArrowsWrapReturnConfirmsEscapeHides()
    {
        using TestScene scene = new TestScene();
        Card picked = null;
        PickCustomCardUI.Instance.Show(card => picked = card);
        // Shown with a callback, Tab selects the empty slot first; LeftArrow wraps to the last
        // card and RightArrow wraps back.
        scene.Run("key Tab");
        Assert.Equal("Empty", SelectedCard());
        scene.Run("key LeftArrow");
        Assert.Equal("Treasure Map", SelectedCard());
        scene.Run("key RightArrow");
        Assert.Equal("Empty", SelectedCard());
        // A second Tab reaches Gold Coin; Return hands it to the callback and hides the picker.
        scene.Run("key Tab");
        scene.Run("key Return");
        Assert.Equal("Gold Coin", picked.Name);
        Assert.False(PickCustomCardUI.Instance.gameObject.activeSelf);

        // Shown again, Return has nothing to confirm until an entry is picked.
        picked = null;
        PickCustomCardUI.Instance.Show(card => picked = card);
        scene.Run("key Return");
        Assert.Null(picked);
        // Escape hides the picker without calling back.
        scene.Run("key Escape");
        Assert.False(PickCustomCardUI.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void DeleteInTheActionAndConditionPickersRemovesNoFile()
    {
        using TestScene scene = new TestScene(prepare: content => File.Copy(Path.Combine(content, "Scenarios", "The Cave.json"), Path.Combine(content, "Scenarios", ".json")));
        PickGameActionWindowUI.Instance.Show(action => { });
        PickGameConditionWindowUI.Instance.Show(condition => { });
        scene.Run("click PickGameActionWindowUI/Container/0");
        scene.Run("click PickGameConditionWindowUI/Container/0");
        scene.Run("key Delete");
        Assert.False(WarningWindowUI.Instance.gameObject.activeSelf);
        scene.Run("call WarningWindowUI Accept");
        Assert.True(File.Exists(Path.Combine(scene.Content, "Scenarios", ".json")));
    }

    [Fact]
    public void SoundAndImagePickersListTheFoldersPreviewSoundsAndReload()
    {
        using TestScene scene = new TestScene();
        string sounds = Path.Combine(scene.Content, "Sounds"), images = Path.Combine(scene.Content, "Images");
        // True if any of AudioControl's sources is playing a clip with that name.
        bool Playing(string name) => AudioControl.Instance.SoundSources.Any(s => s.isPlaying && s.clip.name == name);
        scene.Run("call GameMiscEditor Show");
        scene.Run("click GameMiscEditor/MainMenuMusicSlot");
        string[] names = Names("PickCustomSoundUI");
        // The sound picker lists the empty slot followed by the Sounds files.
        Assert.Equal(FilesIn(sounds).Prepend("Empty"), names);
        // Clicking an entry previews it, the next click stops the first preview, and Hide stops
        // playback.
        scene.Run("click PickCustomSoundUI/Container/1");
        Assert.True(Playing(names[1]));
        scene.Run("click PickCustomSoundUI/Container/2");
        Assert.False(Playing(names[1]));
        Assert.True(Playing(names[2]));
        scene.Run("call PickCustomSoundUI Hide");
        Assert.False(Playing(names[2]));
        // Reload picks up a file added after the picker was shown; the "zz-new" name is expected
        // to come last.
        File.Copy(Path.Combine(sounds, names[1] + ".wav"), Path.Combine(sounds, "zz-new.wav"));
        scene.Run("call PickCustomSoundUI Reload");
        Assert.Equal("zz-new", Names("PickCustomSoundUI").Last());

        scene.Run("click GameMiscEditor/MainMenuBGSlot");
        Assert.Equal(FilesIn(images).Prepend("empty"), Names("PickCustomImageUI"));
        File.Copy(Directory.GetFiles(images).First(), Path.Combine(images, "zz-new.png"));
        scene.Run("call PickCustomImageUI Reload");
        Assert.Equal("zz-new", Names("PickCustomImageUI").Last());
    }

    [Fact]
    public void WarningWindowAcceptsRunsTheAdditionalButtonOrHides()
    {
        using TestScene scene = new TestScene();
        int accepted = 0, additional = 0;
        GameObject window = Commands.Find("WarningWindowUI"), button = Commands.Find("WarningWindowUI/AdditionalButton");
        // With only an accept action, the additional button stays hidden; Return runs the action
        // and hides the window.
        WarningWindowUI.Instance.Show("Sure?", () => accepted++);
        Assert.False(button.activeSelf);
        scene.Run("key Return");
        Assert.Equal((1, 0, false), (accepted, additional, window.activeSelf));

        // With a label and a second action, the button appears and runs only its own action before
        // hiding.
        WarningWindowUI.Instance.Show("Sure?", () => accepted++, "Yes", () => additional++);
        Assert.True(button.activeSelf);
        scene.Run("call WarningWindowUI AdditionalButtonInteraction");
        Assert.Equal((1, 1, false), (accepted, additional, window.activeSelf));

        WarningWindowUI.Instance.Show("Sure?", () => accepted++, "Yes", () => additional++);
        // Escape hides the window and runs neither action.
        scene.Run("key Escape");
        Assert.Equal((1, 1, false), (accepted, additional, window.activeSelf));
    }
}
