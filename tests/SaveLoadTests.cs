/*
 * Builds one object of each content type, writes its ToJSON into the content folder, reloads it
 * through the loader, and compares the JSON both sides produce. A second test writes cards, scenes
 * and events that name an action and a condition that do not exist. It then checks that only those
 * steps are dropped and that each one is reported on Console.Error.
 */
using System;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
    [Fact]
    public void EveryContentTypeReadsBackWhatItsToJSONWrote()
    {
        using TestScene scene = new TestScene();
        ResourcesLoader loader = ResourcesLoader.Instance;
        // Every field is set to a value other than its default, so a field that is not written or
        // read back changes the JSON.
        GameStat stat = new GameStat
        {
            Name = "Mana", Description = "Magic left.", Icon = loader.GetSprite("gold-icon"), Cap = 7,
            GainSound = loader.GetClip("sfx-gold-gain"), LoseSound = loader.GetClip("sfx-gold-lose"),
            FontIndex = 2, FontSize = 30, FontColor = Color.red
        };
        Card card = new Card
        {
            Name = "Wand", Description = "Gain 2 Mana.", Icon = loader.GetSprite("card-gold-coin"), CardTheme = loader.GetSprite("card-theme"),
            CardBack = loader.GetSprite("card-back"), FontIndex = 1, FontSize = 22, FontColor = Color.yellow
        };
        card.OnUseActions.Add(Action("Add Stat", "Mana", "2"));
        card.OnUseActions.Add(Action("Win Game"));
        card.Tags.AddRange(new[] { "Magic", "Rare" });
        GameScene tower = new GameScene
        {
            Name = "Tower", Description = "A tall tower.", Background = loader.GetSprite("victory-background"),
            BackgroundVideo = new VideoInstance("/videos/tower.mp4", false, true), Soundscape = loader.GetClip("cave-ambience"),
            Music = loader.GetClip("cave-music"), EntrySound = loader.GetClip("sfx-win"), FontIndex = 2, FontSize = 25,
            FontColor = Color.green, NextSceneName = "Victory", OffsetX = 12.5f, OffsetY = -20
        };
        tower.Tags.Add("High");
        tower.OnStartActions.Add(Action("Draw Card", "Wand"));
        tower.OnStartActions.Add(Action("Draw All Cards ", "Magic"));
        Scenario scenario = new Scenario
        {
            Name = "The Tower", Description = "Climb it.", Icon = loader.GetSprite("journey"), ThemeMusic = loader.GetClip("theme-music"),
            IsStartLocked = true, StartScene = tower, WinScene = loader.GetGameScene("Victory"), LoseScene = loader.GetGameScene("Defeat")
        };
        scenario.Tags.Add("Magic");
        GameEvent gameEvent = new GameEvent { Name = "Mana Surge" };
        gameEvent.Tags.Add("Magic");
        gameEvent.OnStartActions.Add(Action("Draw Card", "Wand"));
        GameCondition above = CORE.Instance.GameConditions.Find(x => x.Name == "Has Stat Above ").Clone();
        above.ParamValues.AddRange(new[] { "Mana", "3" });
        above.Reverse = true;
        gameEvent.OnStartConditions.Add(above);
        // Images and sounds are deliberately assigned to fields with other names, so each field
        // has its own value and a field read from another field's key shows up in the comparison.
        GameMiscData misc = new GameMiscData
        {
            Name = "Tower Game", Icon = loader.GetSprite("game-icon"), Description = "About a tower.", FontIndex = 1, FontSize = 40,
            FontColor = Color.blue, Credits = "Us.", MainMenuMusic = loader.GetClip("theme-music"), MainMenuBackground = loader.GetSprite("journey"),
            ButtonIdleImage = loader.GetSprite("button-hover"), ButtonHoverImage = loader.GetSprite("button-click"), ButtonClickImage = loader.GetSprite("button-idle"),
            ButtonHoverSound = loader.GetClip("sfx-win"), ButtonClickSound = loader.GetClip("sfx-lose"), CardHoverSound = loader.GetClip("sfx-card-use"),
            CardSelectSound = loader.GetClip("sfx-card-draw"), CardUseSound = loader.GetClip("sfx-card-hover"), CardDestroySound = loader.GetClip("sfx-card-select"),
            CardClearAllSound = loader.GetClip("sfx-card-cancel"), CardCancelSound = loader.GetClip("sfx-card-destroy"), CardDrawSound = loader.GetClip("sfx-card-clear-all")
        };
        // The three arrays are parallel: written[i] goes to folders[i]/files[i].json, and the file
        // name matches the object's Name.
        ISaveFileCompatible[] written = { stat, card, tower, scenario, gameEvent, misc };
        string[] folders = { "Stats", "Cards", "Scenes", "Scenarios", "Events", "Misc" };
        string[] files = { "Mana", "Wand", "Tower", "The Tower", "Mana Surge", "MiscData" };
        for (int i = 0; i < written.Length; i++)
        {
            File.WriteAllText(Path.Combine(scene.Content, folders[i], files[i] + ".json"), written[i].ToJSON().ToString());
        }

        // Scenes are loaded before scenarios, which name their scenes, and the final check expects
        // the loaded Tower itself as the start scene.
        loader.LoadGameStats();
        loader.LoadCustomCards();
        loader.LoadGameScenes();
        loader.LoadGameEvents();
        loader.LoadGameScenarios();
        ISaveFileCompatible[] read = { loader.GetStat("Mana"), loader.GetCard("Wand"), loader.GetGameScene("Tower"), loader.GetScenario("The Tower"), loader.GetEvent("Mana Surge"), ContentPlayer.Instance.LoadMiscFile() };

        for (int i = 0; i < written.Length; i++)
        {
            // Both sides are compared as the text ToJSON writes, so only fields that ToJSON writes
            // are checked.
            Assert.Equal(written[i].ToJSON().ToString(), read[i].ToJSON().ToString());
        }
        // The scenario keeps a reference to the loaded scene, not a separate copy.
        Assert.Same(loader.GetGameScene("Tower"), loader.GetScenario("The Tower").StartScene);
    }

    [Fact]
    public void AnEntryNamingAnUnknownActionOrConditionIsSkippedWithAnError()
    {
        // An unknown action followed by a known one.
        const string steps = "[{\"Name\":\"Fly Away\"},{\"Name\":\"Clear Hand\"}]";
        StringWriter errors = new StringWriter();
        TextWriter oldError = Console.Error;
        // Console.Error is swapped for a writer that the asserts read; the finally block restores
        // it even when an assert fails.
        Console.SetError(errors);
        try
        {
            using TestScene scene = new TestScene(prepare: content =>
            {
                File.WriteAllText(Path.Combine(content, "Cards", "Odd.json"), "{\"Name\":\"Odd\",\"FontIndex\":\"0\",\"OnUseActions\":" + steps + "}");
                File.WriteAllText(Path.Combine(content, "Scenes", "Odd.json"), "{\"Name\":\"Odd\",\"OnStartActions\":" + steps + "}");
                File.WriteAllText(Path.Combine(content, "Events", "Odd.json"), "{\"Name\":\"Odd\",\"OnStartActions\":" + steps
                    + ",\"OnStartConditions\":[{\"Name\":\"Fly Away\",\"Reverse\":\"False\"},{\"Name\":\"Is Stash Empty\",\"Reverse\":\"True\"}]}");
            });
            ResourcesLoader loader = ResourcesLoader.Instance;

            // The card is still loaded, with only the known action.
            Assert.Equal("Clear Hand", Assert.Single(loader.GetCard("Odd").OnUseActions).Name);
            Assert.Equal("Clear Hand", Assert.Single(loader.GetGameScene("Odd").OnStartActions).Name);
            Assert.Equal("Clear Hand", Assert.Single(loader.GetEvent("Odd").OnStartActions).Name);
            Assert.Equal("Is Stash Empty", Assert.Single(loader.GetEvent("Odd").OnStartConditions).Name);
            // Splitting on the message and subtracting one counts its occurrences: one each for
            // the card, the scene and the event.
            Assert.Equal(3, errors.ToString().Split("NO GAME ACTION: Fly Away").Length - 1);
            Assert.Contains("NO GAME CONDITION: Fly Away", errors.ToString());
            // The Odd entries are counted among the loaded content and are not dropped as a whole.
            Assert.Equal(5, loader.CustomCards.Count);
            Assert.Equal(4, loader.CustomGameScenes.Count);
        }
        finally
        {
            Console.SetError(oldError);
        }
    }

    static GameAction Action(string name, params string[] values)
    {
        // Looks up the action template by its exact name, including any trailing space, and clones
        // it before adding params.
        GameAction action = CORE.Instance.GameActions.Find(x => x.Name == name).Clone();
        action.ParamValues.AddRange(values);
        return action;
    }
}
