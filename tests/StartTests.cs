/*
 * Builds the example's scene on the shipped content, after optionally editing or deleting files,
 * and checks what the start shows. The tests cover the main menu's styling and sounds from the
 * misc data, New Game with zero, one or two scenarios, and the warning for missing misc data.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainMenuIsStyledFromMiscDataAndPlaysItsMusicAndButtonSounds()
    {
        using TestScene scene = new TestScene(prepare: content =>
        {
            string misc = Path.Combine(content, "Misc", "MiscData.json");
            // The replace only matches the file's exact text, with a space after the colon.
            File.WriteAllText(misc, File.ReadAllText(misc).Replace("\"FontIndex\": \"0\"", "\"FontIndex\": \"2\""));
        });

        string shown = scene.Run("show");

        Assert.Contains("Title: \"Cave of Coins\" font Mono colour #FFD700FF", shown);
        Assert.Contains("Background: image menu-background", shown);
        Assert.Contains("NewGameButton: button hover button-hover pressed button-click; image button-idle", shown);
        Assert.Contains("Label: \"Quit\" font Mono colour #FFD700FF", shown);
        Assert.Contains("MusicSource: music menu-music", shown);
        scene.Run("call CPMainMenuUI PlayHoverSound");
        scene.Run("call CPMainMenuUI PlayClickSound");
        Assert.Contains("AudioControl: sound sfx-button-hover; sound sfx-button-click", scene.Run("show"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void NewGameWarnsPlaysTheOnlyScenarioOrLetsOneBeChosen(int scenarios)
    {
        using TestScene scene = new TestScene(prepare: content =>
        {
            // Deletes from index scenarios up to 1: zero deletes both files, one deletes only The
            // Deep Cave, and two deletes none.
            for (int i = scenarios; i < 2; i++)
            {
                File.Delete(Path.Combine(content, "Scenarios", i == 0 ? "The Cave.json" : "The Deep Cave.json"));
            }
        });

        scene.Run("call CPMainMenuUI NewGame");
        string shown = scene.Run("show");

        // With no scenario the menu stays behind the warning.
        Assert.Equal(scenarios == 0, shown.Contains("CPMainMenuUI"));
        if (scenarios == 0)
        {
            Assert.Contains("Description: \"ERROR: No Scenarios To Play!\"", shown);
            Assert.DoesNotContain("ScenarioPlayer", shown);
            return;
        }
        if (scenarios == 2)
        {
            Assert.Contains("Label: \"The Cave\"", shown);
            Assert.Contains("Label: \"The Deep Cave\"", shown);
            Assert.DoesNotContain("ScenarioPlayer", shown);
            // With two scenarios nothing starts until an entry is clicked; entry 1 is The Deep
            // Cave.
            scene.Run("click ScenarioGallery/Container/1");
        }
        Assert.Equal(scenarios == 1 ? "The Cave" : "The Deep Cave", ScenarioPlayer.Instance.CurrentScenario.Name);
        // Both scenarios are expected to begin at a scene whose text starts this way.
        Assert.Contains("Label: \"The mouth of a dark cave.", scene.Run("show"));
    }

    [Fact]
    public void MissingMiscDataShowsTheCorruptDataWarningWhoseConfirmQuits()
    {
        using TestScene scene = new TestScene(prepare: content => File.Delete(Path.Combine(content, "Misc", "MiscData.json")));

        Assert.Contains("Description: \"Corrupt Data! (NO MISC FILE IN PATH: ", scene.Run("show"));
        scene.Run("call WarningWindowUI Accept");
        // Accepting the corrupt-data warning asks the application to quit.
        Assert.True(Application.IsQuitRequested);
    }
}
