/*
 * Checks the menus and the end scene's scoreboard. Clicks call their public methods through Host,
 * and the tests read which objects show, which scene is loaded and what GameData holds.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Play;

// The menus and the end-of-round scoreboard.
public class MenuTests
{
    [Fact]
    public void LevelSelectSwapsTheButtonGroupsAndLoadsTheLevel()
    {
        Host host = Start("Menu PC");
        Assert.True(Shown("MainButtons"));
        Assert.False(Shown("LevelButtons"));

        // The same method swaps the two groups each time it runs.
        host.Run("click ToggleSelectLevel");
        Assert.False(Shown("MainButtons"));
        Assert.True(Shown("LevelButtons"));

        host.Run("click ToggleSelectLevel");
        Assert.True(Shown("MainButtons"));
        Assert.False(Shown("LevelButtons"));

        host.Run("click Level2PC");
        Assert.Equal("Level 2 PC", Scene);
    }

    [Theory]
    [InlineData("TutorialVR", "Tutorial VR")]
    [InlineData("Level1VR", "Level 1 VR")]
    [InlineData("Level2VR", "Level 2 VR")]
    [InlineData("Level3VR", "Level 3 VR")]
    [InlineData("Level1PC", "Level 1 PC")]
    [InlineData("Level3PC", "Level 3 PC")]
    public void EachLevelButtonLoadsItsScene(string button, string sceneName)
    {
        // Menu VR also answers the PC level buttons.
        Start("Menu VR").Run("click " + button);
        Assert.Equal(sceneName, Scene);
    }

    [Theory]
    [InlineData("Menu PC", "MainmenuVR", "Menu VR")]
    [InlineData("Menu VR", "MainmenuPC", "Menu PC")]
    public void MainMenuButtonsClearTheScores(string from, string button, string menu)
    {
        Host host = Start(from);
        // The argument is the hole's index from 0, as the scoreboard test shows.
        GameData.AddStroke(1);
        host.Run("click " + button);
        Assert.Equal(menu, Scene);
        Assert.Equal(0, GameData.TotalStrokes);
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        Host host = Start("Menu PC");
        host.Run("click Exitgame");
        // The quitting handler that the host subscribed sets quit.
        Assert.True(host.quit);
    }

    [Fact]
    public void StartButtonBobsAlongItsCurveOverAndOver()
    {
        Host host = Start("Menu PC");
        List<float> heights = new List<float>();
        // 350 frames of 0.02 s make 7 s.
        for (int i = 0; i < 350; i++)
        {
            host.Run("wait 0.02");
            heights.Add(Find("StartButton").position.y);
        }
        // Frames of 0.02 s may miss the curve's low point by 0.01 s.
        Assert.InRange(heights.Min(), 0.999f, 1.005f);
        Assert.InRange(heights.Max(), 1.09f, 1.101f);
        // A bob counts each time the height rises across 1.05, midway between the low and high
        // points.
        int rises = Enumerable.Range(1, heights.Count - 1).Count(i => heights[i - 1] < 1.05f && heights[i] >= 1.05f);
        // A bob each 0.47 s, the curve's span: 14 or more in 7 s.
        Assert.True(rises >= 14, $"{rises} bobs");
    }

    [Fact]
    public void ToggleSetsItsAnimatorBoolean()
    {
        Host host = Start("Menu PC");
        // The word true is passed to SetBoolean as its bool argument.
        host.Run("click SetBoolean true");
        Assert.True(Hand("Toggle").GetBool("On"));
        host.Run("click SetBoolean false");
        Assert.False(Hand("Toggle").GetBool("On"));
    }

    [Fact]
    public void ScoreboardShowsEachHoleAndAlternatesWithTheThanks()
    {
        Host host = Start("Level 3 PC");
        GameData.AddStroke(0);
        GameData.AddStroke(0);
        GameData.AddStroke(2);
        host.Run("click Change");
        Assert.Equal("EndScene PC", Scene);
        Assert.True(Shown("ThankYouText"));
        Assert.False(Shown("ScoreBoard"));

        host.Run("click ShowScoreBoard");
        Assert.False(Shown("ThankYouText"));
        // Strokes on index 0 twice and index 2 once read as 2, 0 and 1 for holes 1 to 3.
        Assert.Equal(new[] { "2", "0", "1" }, new[] { Text("Hole1"), Text("Hole2"), Text("Hole3") });
        host.Run("click ShowScoreBoard");
        Assert.True(Shown("ThankYouText"));
        Assert.False(Shown("ScoreBoard"));

        // MainMenu from the PC end scene goes to Menu PC and clears every stroke.
        host.Run("click MainMenu");
        Assert.Equal("Menu PC", Scene);
        Assert.Equal(0, GameData.TotalStrokes);
    }

    [Fact]
    public void ScoreboardInTheVrEndSceneLeadsToTheVrMenu()
    {
        Start("EndScene VR").Run("click MainMenu");
        Assert.Equal("Menu VR", Scene);
    }
}
