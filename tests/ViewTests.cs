/*
 * Presses the UI buttons through Host and checks which view the SceneManager switches to, the
 * settings box, the tutorial flag and what gets printed.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ViewTests
{
    [Theory]
    [InlineData("EditButton", SceneManager.View.Edit)]
    [InlineData("LevelsButton", SceneManager.View.List)]
    public void ViewButtonSwitchesToItsViewAndBack(string button, SceneManager.View view)
    {
        var scene = Host.Start(Board(), string.Empty);

        Assert.Contains("sound UIButton", Output(() => Host.Press(button)));
        Assert.Equal(view, scene.CurrentView);

        // A second press of the same button returns to the Simulate view.
        Host.Press(button);
        Assert.Equal(SceneManager.View.Simulate, scene.CurrentView);
    }

    [Fact]
    public void PreviewBringsBackTheLevelItWasEnteredWith()
    {
        var scene = Host.Start(Board("Ab"), "a");

        Host.Press("PreviewButton");
        Assert.Equal(SceneManager.View.Preview, scene.CurrentView);
        Host.Press("ClearButton");
        // Clear in preview changes the live level, yet leaving preview brings back the level it
        // was entered with.
        Assert.Equal(Board("ab"), scene.Level.CurrentLevelString);

        Host.Press("PreviewButton");
        Assert.Equal(SceneManager.View.Simulate, scene.CurrentView);
        Assert.Contains("level " + Board("Ab"), Host.Show(scene));
    }

    [Fact]
    public void SettingsButtonShowsAndHidesTheBox()
    {
        var scene = Host.Start(Board(), string.Empty);

        Host.Press("SettingsButton");
        Assert.True(scene.SettingsBox.Visible);

        Host.Press("SettingsButton");
        Assert.False(scene.SettingsBox.Visible);
    }

    [Fact]
    public void SendTweetOpensThePageWithTheEscapedLevel()
    {
        Host.Start(Board("{!"), string.Empty);

        var output = Output(() => Host.Press("SendTweetButton"));

        // The level text is percent-escaped: '{' becomes %7B, '!' becomes %21, and the 98 floor
        // cells stay as they are.
        Assert.Contains("open https://twitter.com/intent/tweet?text=%7B%21" + new string('a', 98), output);
        Assert.Contains("sound UIButton", output);
    }

    [Fact]
    public void SimulateEndsTheTutorialAtItsSecondStepOnly()
    {
        var scene = Host.Start(Board("{"), string.Empty);
        scene.Outline.TutorialMode = true;
        // Simulate clears tutorial mode only when the outline is at step 2, and step 1 leaves it
        // on.
        scene.Outline.Step = 1;

        Host.Press("SimulateButton");
        Assert.True(scene.Outline.TutorialMode);

        scene.Outline.Step = 2;
        Host.Press("SimulateButton");
        Assert.False(scene.Outline.TutorialMode);
    }
}
