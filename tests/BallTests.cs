/*
 * Checks the ball and the level flow end to end. Each test starts a scene through the Play
 * helpers, drives it with Host command lines, and reads positions, velocities, texts and the scene
 * name back. Every command advances real 0.02 s frames, so each wait fixes a point in time.
 */
using UnityEngine;
using Xunit;
using static Play;

// Putting and scoring, out of bounds, rebound walls, finishing a hole, level buttons.
public class BallTests
{
    // A shot that began at (1, 0.05, 4), half a second on.
    static Host RollingShot()
    {
        Host host = Start("Level 1 PC");
        // The touch comes after the ball is placed, so the shot begins at (1, 0.05, 4), the point
        // the out-of-bounds and ResetShot tests expect back. The velocity is then fixed at 3 m/s.
        Find("Ball").position = new Vector3(1, 0.05f, 4);
        host.Run("touch golfclub");
        Ball.velocity = new Vector3(0, 0, 3);
        host.Run("wait 0.5");
        return host;
    }

    [Fact]
    public void ClubHeadSetsTheBallsVelocityAndAddsOneStroke()
    {
        Host host = Start("Level 1 PC");
        Assert.Equal("Par: 2\nStrokes: 0", Text("ScoreText"));
        Ball.drag = 0f;
        // Half a second of backswing, then 5 frames into the swing, so the head is moving forward
        // and down.
        host.Run("hold Mouse0 0.5");
        host.Run("wait 0.1");
        Vector3 club = Find("ClubHead").GetComponent<GolfHead>().getVelocity();
        Assert.True(club.z > 1f && club.y < 0f, $"{club}");

        host.Run("touch golfclub");
        // The ball takes 1.25 times the head's forward speed with nothing sideways or vertical: a
        // head z of 4 gives 5.
        Near(new Vector3(0, 0, club.z * 1.25f), Ball.velocity);
        Assert.True(Find("Ball").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Par: 2\nStrokes: 1", Text("ScoreText"));
        Assert.Equal(1, GameData.HoleStrokes[0]);
    }

    [Fact]
    public void OneSwingAddsAtMostOneStrokeWithinTheCooldown()
    {
        Host host = Start("Level 2 PC");
        // These three touches fall 0.02 s apart and count once; the fourth comes 0.16 s after the
        // first and counts.
        host.Run("touch golfclub");
        host.Run("touch golfclub");
        host.Run("touch golfclub");
        Assert.Equal("Par: 5\nStrokes: 1", Text("ScoreText"));
        host.Run("wait 0.1");
        host.Run("touch golfclub");
        Assert.Equal("Par: 5\nStrokes: 2", Text("ScoreText"));
        Assert.Equal(2, GameData.TotalStrokes);
    }

    [Fact]
    public void ShotIsCappedAtMaxVel()
    {
        Host host = Start("Level 1 PC");
        Ball.drag = 0f;
        // A full swing at the bottom of its arc moves the head at about 20 m/s; maxVel is 10.
        host.Run("hold Mouse0 3");
        host.Run("wait 0.08");
        host.Run("touch golfclub");
        // The cap of 10 times the 1.25 factor gives 12.5.
        Assert.Equal(12.5f, Ball.velocity.magnitude, 3);
    }

    [Fact]
    public void TutorialCountsNoStrokes()
    {
        Host host = Start("Tutorial VR");
        Ball.drag = 0f;
        host.Run("move RightHand 0.2 1 0.8 0.1");
        host.Run("touch golfclub");
        Assert.Equal("Tutorial - No Scoring", Text("ScoreText"));
        Assert.True(Ball.velocity.z > 1f);
        Assert.Equal(0, GameData.TotalStrokes);
    }

    [Fact]
    public void AnUnknownSceneScoresNothingAndLeadsToTheDefaultMenu()
    {
        Host host = Start("Nowhere");
        Assert.Empty(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects());
        Scenes.Level(false, false);
        host.Run("wait 0.02");
        host.Run("touch golfclub");
        Assert.Equal("Tutorial - No Scoring", Text("ScoreText"));
        Assert.Equal(0, GameData.TotalStrokes);
        host.Run("click Change");
        // The level built for an unknown scene leads to the plain Menu, not a PC or VR one.
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void OutOfBoundsPutsTheBallBackWhereTheShotBegan()
    {
        Host host = RollingShot();
        host.Run("touch boundary");
        Assert.True(Shown("OutOfBoundsText"));
        Assert.False(Shown("InstructionsText"));
        // Out of bounds lasts 2 s. At 1.9 s the ball is still out past z 5; at 2.0 s it is back at
        // the shot's start and still.
        host.Run("wait 1.9");
        Assert.True(Find("Ball").position.z > 5f);
        host.Run("wait 0.1");
        Near(new Vector3(1, 0.05f, 4), Find("Ball").position);
        Near(Vector3.zero, Ball.velocity);

        host.Run("leave boundary");
        Assert.False(Shown("OutOfBoundsText"));
        Assert.True(Shown("InstructionsText"));
    }

    [Fact]
    public void ReboundWallReflectsTheBallAtThreeQuartersSpeed()
    {
        Host host = Start("Level 1 PC");
        Ball.drag = 0f;
        Ball.velocity = new Vector3(4, 0, 1);
        host.Run("touch rebound");
        // (4, 0, 1) mirrored across the wall is (-4, 0, 1), and times 0.75 that is (-3, 0, 0.75).
        // It is worked from the velocity before contact, because the touch has already taken the 4
        // along the normal out.
        Near(new Vector3(-3, 0, 0.75f), Ball.velocity);
    }

    [Fact]
    public void HoleShowsCompletionThenLoadsTheNextLevel()
    {
        Host host = Start("Level 1 PC");
        host.Run("touch hole");
        Assert.True(Shown("HoleCompletionText"));
        Assert.False(Shown("InstructionsText"));
        // The completion text holds for 5 s: level 1 is still loaded at 4.9 s and level 2 at 5.0
        // s.
        host.Run("wait 4.9");
        Assert.Equal("Level 1 PC", Scene);
        host.Run("wait 0.1");
        Assert.Equal("Level 2 PC", Scene);
    }

    [Theory]
    [InlineData("Level 1 VR", "Level 2 VR")]
    [InlineData("Level 2 VR", "Level 3 VR")]
    [InlineData("Level 3 VR", "EndScene VR")]
    [InlineData("Level 2 PC", "Level 3 PC")]
    [InlineData("Tutorial VR", "Level 1 VR")]
    public void LevelsFollowInOrder(string level, string next)
    {
        // Change is the first public Change method in the scene. Each level's leads to the next,
        // and the last VR level's to the VR end scene.
        Start(level).Run("click Change");
        Assert.Equal(next, Scene);
    }

    [Fact]
    public void LastPcLevelFreesAndShowsTheCursorForTheEndScene()
    {
        Host host = Start("Level 3 PC");
        // Pausing and resuming leaves the cursor hidden, so Change itself must free it and show
        // it.
        host.Run("key Escape");
        host.Run("key Escape");
        Assert.False(Cursor.visible);
        host.Run("click Change");
        Assert.Equal("EndScene PC", Scene);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TutorialHoleNeverCompletes()
    {
        Host host = Start("Tutorial VR");
        host.Run("touch hole");
        Assert.False(Shown("HoleCompletionText"));
        // 5.1 s passes the 5 s after which a regular hole moves on.
        host.Run("wait 5.1");
        Assert.Equal("Tutorial VR", Scene);
    }

    [Fact]
    public void LevelButtonsResetTheShotAndTheGameAndLeaveToTheMenu()
    {
        Host host = RollingShot();
        host.Run("click ResetShot");
        Near(new Vector3(1, 0.05f, 4), Find("Ball").position);

        Ball.velocity = new Vector3(0, 0, 3);
        // ResetGame puts the ball at the level's start and stops it, while the score text keeps
        // RollingShot's stroke.
        host.Run("click ResetGame");
        Near(new Vector3(0, 0.05f, 1.2f), Find("Ball").position);
        Near(Vector3.zero, Ball.velocity);
        Assert.Equal("Par: 2\nStrokes: 1", Text("ScoreText"));

        // This leaves from the pause menu, so the menu button must itself restore a time scale of
        // 1; the running host never resets it.
        host.Run("key Escape");
        host.Run("click MainmenuPC");
        Assert.Equal("Menu PC", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, GameData.TotalStrokes);
    }
}
