/*
 * These tests write a small game's content as JSON files and then check how the example's scene
 * plays it. Game deletes the shipped Cards, Scenes, Scenarios, Events and Stats folders and writes
 * its own stats, cards, scenes and a Quest scenario. It then lets a test add or overwrite files
 * and chooses New Game. The JSON builders A, C, SceneFile, CardFile, EventFile and ScenarioJson
 * produce the text that Put saves. Enter shows a scene and runs a frame so that the scene's
 * OnStartActions run. The tests then read session stats, rules, stashes and hand slots from
 * ContentPlayer and HandUI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Playing a scenario that the tests write: scenes, scenario flow, the game actions and
/// conditions, the hand, the stats bar and the shader demo, through the example's scene.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// Ends with a comma because SceneFile splices its extra text between Description and
    /// OnStartActions.
    /// </summary>
    const string HallLook = "\"Background\":\"cave-entrance-background\",\"FontIndex\":\"2\",\"FontColor\":\"#112233FF\",\"OffsetX\":\"50\",\"OffsetY\":\"-25\","
        + "\"Music\":\"cave-music\",\"EntrySound\":\"sfx-scene-enter\",\"NextScene\":\"Cellar\",\"Tags\":[\"Room\"],";

    [Fact]
    public void ShowingASceneSetsItsLookSoundsVideoThenRunsItsStartActions()
    {
        // Declared outside the lambda so the test can create the file at this path after the scene
        // is built.
        string video = null;
        using TestScene scene = Game("", dir =>
        {
            // The video file does not exist yet, so the scene is expected to show
            // VideoLoadingObject until the file is written further down.
            video = Path.Combine(dir, "intro.mp4");
            // Runs after Game has written Hall, so this Hall.json replaces it; Set Stat 2 then Add
            // Stat 3 leaves Gold at 5.
            SceneFile(dir, "Hall", A("Set Stat", "Gold", "2") + "," + A("Add Stat", "Gold", "3"),
                HallLook + "\"BackgroundVideo\":{\"Path\":\"" + video + "\",\"IsLoop\":\"True\",\"IsSoundOn\":\"True\"},");
        });
        string shown = scene.Run("show");
        Assert.Contains("BackgroundImage: image cave-entrance-background", shown);
        Assert.Contains("Label: \"Hall text\" font Mono colour #112233FF", shown);
        Assert.Contains("sound sfx-scene-enter", shown);
        Assert.Contains("MusicSource: music cave-music", shown);
        Assert.Contains("VIDPlayer: video " + video + " (loop)\n", shown);
        Assert.Contains("VideoLoadingObject", shown);
        // 50% and -25% of the 800x600 background, at the scale the comment in SetScene names.
        Vector3 offset = Commands.Find("ScenarioPlayer/Label").transform.position - Commands.Find("ScenarioPlayer/BackgroundImage").transform.position;
        // 50% of 800 is 400 and -25% of 600 is -150, which come out as 4 and -1.5 world units
        // between label and background.
        Assert.Equal((4f, -1.5f), (offset.x, offset.y));
        Assert.Equal(5, ContentPlayer.Instance.GetSessionStat("Gold"));

        // An empty file at the video path is enough for the loading object to be gone after one
        // frame.
        File.WriteAllText(video, "");
        scene.Run("frames 1");
        Assert.DoesNotContain("VideoLoadingObject", scene.Run("show"));

        // Cellar's JSON names no Music and no video, so the test expects Hall's music to keep
        // playing and the video player to be gone.
        Enter("Cellar");
        shown = scene.Run("show");
        Assert.Contains("BackgroundImage: image defeat-background", shown);
        Assert.Contains("MusicSource: music cave-music", shown);
        Assert.DoesNotContain("VIDPlayer", shown);
    }

    [Fact]
    public void SceneAndScenarioActionsMoveThePlay()
    {
        using TestScene scene = Game("", dir =>
        {
            // Trip and Tour are both tagged Side and start at Dock; Quest is the only scenario
            // tagged Main.
            SceneFile(dir, "Dock");
            Put(dir, "Scenarios", "Trip", ScenarioJson("Trip", "Dock", "Side"));
            Put(dir, "Scenarios", "Tour", ScenarioJson("Tour", "Dock", "Side"));
            SceneFile(dir, "ToCellar", A("Set Scene", "Cellar"));
            SceneFile(dir, "RandDark", A("Set Random Scene", "Dark"));
            SceneFile(dir, "Onward", A("Next Scene"), "\"NextScene\":\"Hall\",");
            SceneFile(dir, "Winning", A("Win Game"));
            SceneFile(dir, "Losing", A("Lose Game"));
            SceneFile(dir, "Switch", A("Set Scenario", "Trip"));
            SceneFile(dir, "RandMain", A("Set Random Scenario", "Main"));
        });
        // With several scenarios, New Game opens the gallery instead of starting one, so no scene
        // is current until a gallery entry is clicked.
        ScenarioPlayer player = ScenarioPlayer.Instance;
        // Win and Lose print nothing and change nothing while no scenario is running.
        Assert.Equal("", scene.Run("call ScenarioPlayer Win") + scene.Run("call ScenarioPlayer Lose"));
        Assert.Null(player.CurrentScene);

        // The steps below expect the first gallery entry to be Quest.
        scene.Run("click ScenarioGallery/Container/0");
        // Returns "scenario scene" after entering a scene, so each check covers where both the
        // scenario and the scene ended up.
        Func<string, string> step = name => { Enter(name); return player.CurrentScenario.Name + " " + player.CurrentScene.Name; };
        Assert.Equal("Quest Cellar", step("ToCellar"));
        // Cellar is the only scene tagged Dark, so the random pick has a single candidate.
        Assert.Equal("Quest Cellar", step("RandDark"));
        // Next Scene follows Onward's NextScene field to Hall.
        Assert.Equal("Quest Hall", step("Onward"));
        Assert.Equal("Quest Won", step("Winning"));
        Assert.Equal("Quest Lost", step("Losing"));
        // Switching back and forth four times shows that each switch starts the new scenario at
        // its StartScene; Set Random Scenario Main always picks Quest, the only Main scenario.
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal("Trip Dock", step("Switch"));
            Assert.Equal("Quest Hall", step("RandMain"));
        }
    }

    [Fact]
    public void AScenarioWhoseScenesAreLeftEmptyKeepsTheCurrentScene()
    {
        using TestScene scene = Game("", dir => Put(dir, "Scenarios", "Void", "{\"Name\":\"Void\",\"IsStartLocked\":\"False\",\"StartScene\":\"\",\"WinScene\":\"\",\"LoseScene\":\"\"}"));
        // Entry 1 is Void, after Quest; starting it prints nothing.
        Assert.Equal("", scene.Run("click ScenarioGallery/Container/1"));
        Assert.Equal("Void", ScenarioPlayer.Instance.CurrentScenario.Name);
        Enter("Cellar");
        // With empty Win and Lose scenes the calls print nothing and Cellar stays current.
        Assert.Equal("", scene.Run("call ScenarioPlayer Win") + scene.Run("call ScenarioPlayer Lose"));
        Assert.Equal("Cellar", ScenarioPlayer.Instance.CurrentScene.Name);
    }

    [Fact]
    public void StatAndRuleActionsChangeTheSession()
    {
        using TestScene scene = Game(string.Join(",", A("Add Stat", "Gold", "4"), A("Add Stat", "Gold", "3"), A("Set Stat", "Health", "9"),
            A("Add Session Rule", "Rich"), A("Add Session Rule", "Rich")),
            dir => SceneFile(dir, "Spend", A("Remove Session Rule", "Rich")));
        // These are the values from Hall's actions, which run when New Game shows Hall.
        Assert.Equal((7, 9), (ContentPlayer.Instance.GetSessionStat("Gold"), ContentPlayer.Instance.GetSessionStat("Health")));
        Assert.Equal("True", scene.Run("call ContentPlayer HasSessionRule Rich").Trim());

        // One Remove Session Rule is enough to make HasSessionRule false after the two adds.
        Enter("Spend");
        Assert.Equal("False", scene.Run("call ContentPlayer HasSessionRule Rich").Trim());
    }

    [Fact]
    public void AStatValueThatIsNoNumberChangesNothingAndTheActionsAfterItRun()
    {
        // Each side gets one event whose stat condition has an empty threshold.
        string[] sides = { "Above", "Equal", "Below" };
        using TestScene scene = Game(string.Join(",", A("Set Stat", "Gold", "2"), A("Set Stat", "Gold", ""), A("Add Stat", "Gold", "lots"))
            + "," + string.Join(",", sides.Select(e => A("Execute Event", e))) + "," + A("Add Session Rule", "Done"), dir =>
        {
            foreach (string side in sides)
            {
                EventFile(dir, side, new[] { C(false, "Has Stat " + side + " ", "Gold", "") });
            }
        });
        // Only the first Set Stat 2 takes effect; the empty value and "lots" leave Gold at 2.
        Assert.Equal(2, ContentPlayer.Instance.GetSessionStat("Gold"));
        // None of the three empty-threshold conditions hold, and the Add Session Rule after them
        // still runs.
        Assert.Equal("Done", Fired(sides.Append("Done").ToArray()));
    }

    [Fact]
    public void StashActionsFillAndEmptyAStash()
    {
        using TestScene scene = Game("", dir =>
        {
            SceneFile(dir, "S1", A("Stash Card", "Coin", "Bag"));
            SceneFile(dir, "S2", A("Draw Card", "Key") + "," + A("Stash Hand", "Bag"));
            SceneFile(dir, "S3", A("Stash All Cards Tag", "Loot", "Bag"));
            SceneFile(dir, "S4", A("Clear From Stash", "Coin", "Bag"));
            SceneFile(dir, "S5", A("Clear Stahs By Tag", "Loot", "Bag"));
            SceneFile(dir, "S6", A("Clear Stash", "Bag"));
        });
        // Traced in order: S1 stashes Coin; S2 draws Key and stashes the hand; S3 adds every Loot
        // card (Coin, Gem); S4 removes only the first Coin; S5 removes the Loot cards Coin and
        // Gem; S6 empties the stash.
        string[] expected = { "Coin", "Coin,Key", "Coin,Key,Coin,Gem", "Key,Coin,Gem", "Key", "" };
        for (int i = 0; i < expected.Length; i++)
        {
            Enter("S" + (i + 1));
            // The stash keeps its order, and these checks depend on that order.
            Assert.Equal(expected[i], Names(ContentPlayer.Instance.CardStashes["Bag"]));
        }
    }

    [Fact]
    public void DrawActionsPutCopiesIntoTheHandWithTheDrawSound()
    {
        using TestScene scene = Game("", dir =>
        {
            SceneFile(dir, "D1", A("Draw Card", "Coin"));
            // Gem is the only card tagged Shiny.
            SceneFile(dir, "D2", A("Draw Random Card", "Shiny"));
            SceneFile(dir, "D3", A("Draw All Cards ", "Loot"));
            // Box is filled Key, Gem, Coin and drawn in that order.
            SceneFile(dir, "D4", string.Join(",", A("Stash Card", "Key", "Box"), A("Stash Card", "Gem", "Box"), A("Stash Card", "Coin", "Box"), A("Draw ALL From Stash", "Box")));
            // Box still holds Gem and Coin after D4, so drawing from a stash leaves the stash
            // filled.
            SceneFile(dir, "D5", A("Draw All Tag From Stash", "Loot", "Box"));
            // One holds only Key, so the random draw has a single candidate.
            SceneFile(dir, "D6", A("Stash Card", "Key", "One") + "," + A("Draw Random From Stash", "One"));
            SceneFile(dir, "D7", A("Draw Random Tag From Stash", "Shiny", "Box"));
        });
        Assert.Equal("Coin", Drawn("D1"));
        Assert.True(Playing("sfx-card-draw"));
        Assert.Equal("Gem", Drawn("D2"));
        Assert.Equal("Coin,Gem", Drawn("D3"));
        Assert.Equal("Key,Gem,Coin", Drawn("D4"));
        Assert.Equal("Gem,Coin", Drawn("D5"));
        Assert.Equal("Key", Drawn("D6"));
        // Gem is the only Shiny card in Box, so all four random draws give Gem.
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal("Gem", Drawn("D7"));
        }
        List<Card> box = ContentPlayer.Instance.CardStashes["Box"];
        // No hand slot holds the very Card object from the loader or from Box, so drawing puts
        // copies into the hand.
        Assert.DoesNotContain(Slots(), s => ResourcesLoader.Instance.CustomCards.ContainsValue(s.CurrentCard) || box.Contains(s.CurrentCard));
    }

    [Fact]
    public void RemoveCardAndClearHandTakeCardsOut()
    {
        using TestScene scene = Game(string.Join(",", A("Draw Card", "Coin"), A("Draw Card", "Key"), A("Draw Card", "Coin")), dir =>
        {
            // The hand is Coin, Key, Coin; Remove Card takes out only the first Coin.
            SceneFile(dir, "Drop", A("Remove Card", "Coin"));
            SceneFile(dir, "Sweep", A("Clear Hand"));
        });
        Enter("Drop");
        Assert.Equal("Key,Coin", Names(Slots().Select(s => s.CurrentCard)));
        Enter("Sweep");
        Assert.Empty(Slots());
        Assert.True(Playing("sfx-card-clear-all"));
    }

    // The session the condition tests run in: Gold 5, rule Rich, stash Bag holding a Coin, a Key in the hand.
    static readonly string Session = string.Join(",", A("Set Stat", "Gold", "5"), A("Add Session Rule", "Rich"), A("Stash Card", "Coin", "Bag"), A("Draw Card", "Key"));
    /// <summary>
    /// Each entry is a condition name followed by its params, and each holds in Session; Void is a
    /// stash that was never made, and Is Stash Empty holds for it.
    /// </summary>
    static readonly string[][] Holds = { new[] { "Has Stat Above ", "Gold", "4" }, new[] { "Has Stat Equal ", "Gold", "5" }, new[] { "Has Stat Below ", "Gold", "6" },
        new[] { "Has Session Rule ", "Rich" }, new[] { "Is Stash Empty", "Void" }, new[] { "Has Card In Stash ", "Coin", "Bag" }, new[] { "Has Card In Hand ", "Key" } };
    /// <summary>
    /// Index i checks the same condition as Holds[i] but fails; 5 is neither above nor below 5, so
    /// the stat comparisons are strict.
    /// </summary>
    static readonly string[][] Fails = { new[] { "Has Stat Above ", "Gold", "5" }, new[] { "Has Stat Equal ", "Gold", "4" }, new[] { "Has Stat Below ", "Gold", "5" },
        new[] { "Has Session Rule ", "Poor" }, new[] { "Is Stash Empty", "Bag" }, new[] { "Has Card In Stash ", "Gem", "Bag" }, new[] { "Has Card In Hand ", "Gem" } };

    [Fact]
    public void ExecuteEventRunsItsActionsOnlyWhenAllConditionsHold()
    {
        using TestScene scene = Game(Session + "," + string.Join(",", new[] { "All", "Reversed", "OneFails" }.Select(e => A("Execute Event", e))), dir =>
        {
            // Every condition holds, so All fires.
            EventFile(dir, "All", Holds.Select(c => C(false, c)));
            // Every condition fails, but all are reversed, so Reversed fires.
            EventFile(dir, "Reversed", Fails.Select(c => C(true, c)));
            // One failing condition among holding ones is enough to stop OneFails.
            EventFile(dir, "OneFails", Holds.Select(c => C(false, c)).Append(C(false, Fails[6])));
        });
        Assert.Equal("All,Reversed", Fired("All", "Reversed", "OneFails"));
    }

    [Fact]
    public void HandFansCardsAndUsesOrReturnsADraggedCard()
    {
        using TestScene scene = Game(string.Join(",", A("Draw Card", "Coin"), A("Draw Card", "Gem"), A("Draw Card", "Key")));
        // Enough frames for the cards to reach their fanned places.
        scene.Run("frames 100");
        // Borders at (-300,-300) and x 300 in the world; rates 1/6, 1/2, 5/6; 40 high at the middle.
        float[] x = { -200, 0, 200 }, y = { -300 + 40 * 7 / 27f, -260, -300 + 40 * 7 / 27f }, tilt = { 20, 0, -20 };
        CardUI[] slots = Slots().ToArray();
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(x[i], slots[i].transform.position.x, 0.1f);
            Assert.Equal(y[i], slots[i].transform.position.y, 0.1f);
            // Only the z component of the rotation is compared, with a tolerance.
            Assert.Equal(Quaternion.Euler(0, 0, tilt[i]).z, slots[i].transform.rotation.z, 0.001f);
        }

        // The first slot holds Coin; dropping it at 0,0 uses it, so its Add Stat Gold 5 runs and
        // it leaves the hand.
        scene.Run("call HandUI/Container/0 BeginDrag");
        scene.Run("mouse 0 0");
        scene.Run("release");
        Assert.Equal(5, ContentPlayer.Instance.GetSessionStat("Gold"));
        Assert.True(Playing("sfx-card-use"));
        Assert.Equal("Gem,Key", Names(Slots().Select(s => s.CurrentCard)));

        // The first slot now holds Gem; releasing it at y -250, near the hand, cancels the use.
        scene.Run("call HandUI/Container/0 BeginDrag");
        scene.Run("mouse 0 -250");
        scene.Run("release");
        Assert.True(Playing("sfx-card-cancel"));
        // Gem's Add Session Rule Rich did not run.
        Assert.False(ContentPlayer.Instance.HasSessionRule("Rich"));
        // The cancelled Gem goes back at the end of the hand, after Key.
        Assert.Equal("Key,Gem", Names(Slots().Select(s => s.CurrentCard)));

        Animator animator = Commands.Find("HandUI/Container/0").GetComponent<Animator>();
        scene.Run("call HandUI/Container/0 FlipFront");
        Assert.True(animator.GetBool("ShowFace"));
        scene.Run("call HandUI/Container/0 FlipBack");
        Assert.False(animator.GetBool("ShowFace"));
    }

    [Fact]
    public void StatsBarListsEachStatAndFollowsItsChanges()
    {
        using TestScene scene = Game("", dir =>
        {
            SceneFile(dir, "Earn", A("Add Stat", "Gold", "3"));
            SceneFile(dir, "Hurt", A("Set Stat", "Health", "7"));
        });
        // Reads row i as "name icon count" from the bar's labels and icon.
        Func<int, string> row = i =>
        {
            string path = "StatsContainerUI/Container/" + i + "/";
            return Commands.Find(path + "NameLabel").GetComponent<TextMeshProUGUI>().text + " " + Commands.Find(path + "IconSlot").GetComponent<Image>().sprite.name
                + " " + Commands.Find(path + "CountLabel").GetComponent<TextMeshProUGUI>().text;
        };
        // One row for each of the two stat files Game wrote.
        Assert.Equal(2, Commands.Find("StatsContainerUI/Container").transform.childCount);
        Assert.Equal(("Gold gold-icon 0", "Health health-icon 0"), (row(0), row(1)));
        Enter("Earn");
        Assert.Equal("Gold gold-icon 3", row(0));
        Enter("Hurt");
        Assert.Equal(("Gold gold-icon 3", "Health health-icon 7"), (row(0), row(1)));

        // Gold deleted in the editor: the bar is built again and Gold's row no longer follows it.
        File.Delete(Path.Combine(scene.Content, "Stats", "Gold.json"));
        scene.Run("call PickCustomStatWindowUI Reload");
        // Turning the bar off and on again rebuilds it from the reloaded stats.
        scene.Run("call StatsContainerUI SetActive false");
        scene.Run("call StatsContainerUI SetActive true");
        Enter("Earn");
        // The session still holds Gold: 3 earlier plus 3 more gives 6.
        Assert.Equal(6, ContentPlayer.Instance.GetSessionStat("Gold"));
    }

    [Fact]
    public void ShaderLerpDemoDrivesTheMaterialFloatFromTheCurve()
    {
        using TestScene scene = new TestScene();
        _2DC_ShaderLerpDemo demo = Commands.Find("ShaderLerpDemo").GetComponent<_2DC_ShaderLerpDemo>();
        // With Speed 0.5 and Mul 3, _Glow is expected to be the curve's value at half the game
        // time, times 3.
        demo.Speed = 0.5f;
        demo.Mul = 3;
        foreach (int frames in new[] { 1, 5 })
        {
            // Checked after 1 and after 5 more frames, so the value follows the clock and is not
            // set only once.
            scene.Run("frames " + frames);
            Assert.Equal(demo.anm.Evaluate(Time.time * 0.5f) * 3, demo.mat.GetFloat("_Glow"), 0.0001f);
        }
    }

    [Theory]
    [InlineData("4", "Below")]
    [InlineData("5", "Equal")]
    [InlineData("6", "Above")]
    public void StatConditionHoldsOnlyOnItsSideOfTheThreshold(string gold, string holds)
    {
        string[] sides = { "Above", "Equal", "Below" };
        using TestScene scene = Game(A("Set Stat", "Gold", gold) + "," + string.Join(",", sides.Select(e => A("Execute Event", e))), dir =>
        {
            foreach (string side in sides)
            {
                EventFile(dir, side, new[] { C(false, "Has Stat " + side + " ", "Gold", "5") });
            }
        });
        Assert.Equal(holds, Fired(sides));
    }

    [Fact]
    public void ConditionFailsOnAFalseFactAndWhenReversedOnATrueOne()
    {
        // True0..True6 and False0..False6, matching the seven entries of Holds and Fails.
        string[] names = Enumerable.Range(0, 7).SelectMany(i => new[] { "True" + i, "False" + i }).ToArray();
        using TestScene scene = Game(Session + "," + string.Join(",", names.Select(e => A("Execute Event", e))), dir =>
        {
            for (int i = 0; i < 7; i++)
            {
                // A reversed condition that holds fails, so no True event fires.
                EventFile(dir, "True" + i, new[] { C(true, Holds[i]) });
                EventFile(dir, "False" + i, new[] { C(false, Fails[i]) });
            }
        });
        // No event fires: reversing a true fact fails, and so does a false fact without reversing.
        Assert.Equal("", Fired(names));
    }

    [Fact]
    public void StashActionsOnAMissingStashDoNothing()
    {
        using TestScene scene = Game(string.Join(",", A("Clear Stash", "None"), A("Clear From Stash", "Coin", "None"), A("Clear Stahs By Tag", "Loot", "None"),
            A("Draw ALL From Stash", "None"), A("Draw All Tag From Stash", "Loot", "None"), A("Draw Random From Stash", "None"),
            A("Draw Random Tag From Stash", "Loot", "None"), A("Add Session Rule", "Done")));
        // The rule added after them shows the remaining actions still ran.
        Assert.True(ContentPlayer.Instance.HasSessionRule("Done"));
        Assert.Empty(Slots());
    }

    /// <summary>
    /// The tests' game on the shipped settings, images and sounds: stats Gold and Health, cards
    /// Coin (Loot; Add Stat Gold 5), Gem (Loot, Shiny; Add Session Rule Rich) and Key (Tool), the
    /// scenario Quest (Main) from Hall to Won or Lost, and Cellar (Dark). New Game is chosen.
    /// </summary>
    static TestScene Game(string hallActions = "", Action<string> more = null)
    {
        // The first argument keeps the shipped content, so Misc, images and sounds stay while the
        // listed folders are replaced.
        TestScene scene = new TestScene(true, dir =>
        {
            foreach (string folder in new[] { "Cards", "Scenes", "Scenarios", "Events", "Stats" })
            {
                Directory.Delete(Path.Combine(dir, folder), true);
            }
            Put(dir, "Stats", "Gold", "{\"Name\":\"Gold\",\"Icon\":\"gold-icon\",\"Cap\":\"100\"}");
            Put(dir, "Stats", "Health", "{\"Name\":\"Health\",\"Icon\":\"health-icon\",\"Cap\":\"10\"}");
            CardFile(dir, "Coin", "\"Loot\"", A("Add Stat", "Gold", "5"));
            CardFile(dir, "Gem", "\"Loot\",\"Shiny\"", A("Add Session Rule", "Rich"));
            CardFile(dir, "Key", "\"Tool\"", "");
            SceneFile(dir, "Hall", hallActions, HallLook);
            SceneFile(dir, "Cellar", "", "\"Background\":\"defeat-background\",\"Tags\":[\"Dark\"],");
            SceneFile(dir, "Won");
            SceneFile(dir, "Lost");
            Put(dir, "Scenarios", "Quest", ScenarioJson("Quest", "Hall", "Main"));
            // Runs after the files above, so a test can overwrite any of them, such as Hall.
            more?.Invoke(dir);
        });
        // With only Quest present, New Game starts it at Hall, so hallActions run before the test
        // goes on.
        scene.Run("call CPMainMenuUI NewGame");
        return scene;
    }

    /// <summary>Shows a scene of the running scenario, as Set Scene does, and runs a frame.</summary>
    static void Enter(string sceneName)
    {
        ScenarioPlayer.Instance.SetScene(ResourcesLoader.Instance.GetGameScene(sceneName));
        EngineHost.RunFrame();
    }

    /// <summary>The names of the cards that entering the scene put into the hand.</summary>
    static string Drawn(string sceneName)
    {
        // Slots are counted before the scene so that only slots added after them are reported;
        // this expects new cards to go at the end.
        int before = Slots().Count();
        Enter(sceneName);
        return Names(Slots().Skip(before).Select(s => s.CurrentCard));
    }

    static IEnumerable<CardUI> Slots()
    {
        // The hand of the latest HandUI; its children are its slots in hand order.
        Transform container = HandUI.LastInstance.Container;
        return Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).GetComponent<CardUI>());
    }

    static string Names(IEnumerable<Card> cards) => string.Join(",", cards.Select(c => c.Name));

    /// <summary>
    /// True when any sound source is playing a clip with that name.
    /// </summary>
    static bool Playing(string clip) => AudioControl.Instance.SoundSources.Any(s => s.isPlaying && s.clip.name == clip);

    /// <summary>The events among these whose action (adding a rule named after the event) ran.</summary>
    static string Fired(params string[] events) => string.Join(",", events.Where(ContentPlayer.Instance.HasSessionRule));

    /// <summary>
    /// Values are put between quotes as they are, so a value must not hold a quote or backslash.
    /// </summary>
    static string A(string name, params string[] values) => "{\"Name\":\"" + name + "\",\"ParamValues\":[" + Quoted(values) + "]}";

    /// <summary>
    /// The first element is the condition's name and the rest are its params; bool's ToString gives
    /// "True" or "False".
    /// </summary>
    static string C(bool reverse, params string[] nameAndValues)
        => "{\"Name\":\"" + nameAndValues[0] + "\",\"Reverse\":\"" + reverse + "\",\"ParamValues\":[" + Quoted(nameAndValues.Skip(1)) + "]}";

    static string Quoted(IEnumerable<string> values) => string.Join(",", values.Select(v => "\"" + v + "\""));

    /// <summary>
    /// The description is the name plus " text", which is the label the first test expects for
    /// Hall.
    /// </summary>
    static void SceneFile(string dir, string name, string actions = "", string more = "")
        => Put(dir, "Scenes", name, "{\"Name\":\"" + name + "\",\"Description\":\"" + name + " text\"," + more + "\"OnStartActions\":[" + actions + "]}");

    /// <summary>
    /// Tags are passed already quoted and comma-separated.
    /// </summary>
    static void CardFile(string dir, string name, string tags, string actions)
        => Put(dir, "Cards", name, "{\"Name\":\"" + name + "\",\"FontIndex\":\"0\",\"Tags\":[" + tags + "],\"OnUseActions\":[" + actions + "]}");

    /// <summary>
    /// The event's only action adds a session rule named after the event, which Fired reads.
    /// </summary>
    static void EventFile(string dir, string name, IEnumerable<string> conditions)
        => Put(dir, "Events", name, "{\"Name\":\"" + name + "\",\"OnStartActions\":[" + A("Add Session Rule", name) + "],\"OnStartConditions\":[" + string.Join(",", conditions) + "]}");

    /// <summary>
    /// Every scenario built here wins to Won and loses to Lost, the scenes Game writes.
    /// </summary>
    static string ScenarioJson(string name, string start, string tag)
        => "{\"Name\":\"" + name + "\",\"IsStartLocked\":\"False\",\"StartScene\":\"" + start + "\",\"WinScene\":\"Won\",\"LoseScene\":\"Lost\",\"Tags\":[\"" + tag + "\"]}";

    static void Put(string dir, string folder, string name, string json)
    {
        // The folder may have been deleted by Game, so it is made again first; an existing file of
        // that name is overwritten.
        Directory.CreateDirectory(Path.Combine(dir, folder));
        File.WriteAllText(Path.Combine(dir, folder, name + ".json"), json);
    }
}
