/*
 * Checks the PC player through Host commands: mouse look and its pitch limit, freeing the cursor,
 * pausing, walking, turning, going to the ball, and the club's backswing and swing. Angles are
 * checked through forward vectors and the club pivot's pitch.
 */
using UnityEngine;
using Xunit;
using static Play;

// Looking around and pausing, walking and going to the ball, swinging the club.
public class PlayerTests
{
    [Fact]
    public void MouseTurnsTheCameraWithThePitchHeldWithin90Degrees()
    {
        Host host = Start("Level 1 PC");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        host.Run("axis Mouse X 1 0.1");
        // Mouse X at 1 for 5 frames turns 40 degrees, 8 a frame.
        Near(Quaternion.Euler(0, 40, 0) * new Vector3(0, 0, 1), Find("Main Camera").forward);
        // The same mouse movement in a longer frame turns as far.
        Input.SetAxis("Mouse X", 1f);
        PlayerLoop.RunFrame(0.05f);
        Input.SetAxis("Mouse X", 0f);
        // A 0.05 s frame adds the same 8, reaching 48: the turn is per frame, not per second.
        Near(Quaternion.Euler(0, 48, 0) * new Vector3(0, 0, 1), Find("Main Camera").forward);

        host.Run("axis Mouse Y -1 2");
        // 2 s at 8 degrees a frame would go far past 90. The pitch stops at straight down, and 4 s
        // the other way stops at straight up.
        Near(new Vector3(0, -1, 0), Find("Main Camera").forward);
        host.Run("axis Mouse Y 1 4");
        Near(new Vector3(0, 1, 0), Find("Main Camera").forward);
    }

    [Fact]
    public void ControlFreesTheCursorAndStopsTheLooking()
    {
        Host host = Start("Level 1 PC");
        host.Run("key LeftControl");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        host.Run("axis Mouse X 1 0.1");
        // With the cursor free the mouse turns nothing.
        Near(new Vector3(0, 0, 1), Find("Main Camera").forward);

        host.Run("key RightControl");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Host host = Start("Level 1 PC");
        host.Run("key Escape");
        Assert.True(Shown("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        host.Run("key Escape");
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void PlayerWalksLevelAlongTheViewTurnsAndGoesToTheBall()
    {
        Host host = Start("Level 1 PC");
        // Looking down first shows that walking stays level at height 1 rather than following the
        // view.
        host.Run("axis Mouse Y -1 0.1");
        host.Run("axis Vertical 1 1");
        Transform player = Find("Player");
        Assert.Equal(1f, player.position.y, 3);
        Assert.InRange(player.position.z, 3.5f, 4.5f);

        host.Run("hold E 0.5");
        // E turns 50 degrees in 0.5 s and Q turns back 20 in 0.2 s: 100 degrees a second both
        // ways.
        Near(Quaternion.Euler(0, 50, 0) * new Vector3(0, 0, 1), player.forward);
        host.Run("hold Q 0.2");
        Near(Quaternion.Euler(0, 30, 0) * new Vector3(0, 0, 1), player.forward);

        Vector3 before = player.position;
        host.Run("key F");
        host.Run("wait 0.4");
        // Going to the ball waits: the player is unmoved at 0.4 s, then at 0.5 s stands 1.2 behind
        // the ball along its heading and 0.95 up.
        Near(before, player.position);
        host.Run("wait 0.1");
        Near(Find("Ball").position + player.rotation * new Vector3(0, 0.95f, -1.2f), player.position);
    }

    [Fact]
    public void GoingToTheBallIsRefusedWhileItMovesOrIsOutOfBounds()
    {
        Host host = Start("Level 1 PC");
        Ball.velocity = new Vector3(0, 0, 1);
        host.Run("key F");
        host.Run("wait 0.6");
        // Refused for a moving ball here, and below for a still ball that is out of bounds.
        Near(new Vector3(0, 1, 0), Find("Player").position);

        Ball.velocity = Vector3.zero;
        host.Run("touch boundary");
        host.Run("key F");
        host.Run("wait 0.6");
        Near(new Vector3(0, 1, 0), Find("Player").position);
    }

    [Fact]
    public void ClubDrawsBackAtMost80DegreesSwingsThroughAndReturns()
    {
        Host host = Start("Level 1 PC");
        Transform pivot = Find("ClubPivot");
        // Released at 80 degrees, the swing runs at 1250 degrees a second, 25 a frame.
        host.Run("hold Mouse0 3");
        // One swing frame after release gives 80 - 25 = 55. Six more frames give 55 - 150 = -95,
        // which holds for 0.9 s, and within the next 0.2 s the club is back at 0.
        Assert.Equal(55f, Pitch(pivot), 1);
        host.Run("wait 0.12");
        Assert.Equal(-95f, Pitch(pivot), 1);
        host.Run("wait 0.9");
        Assert.Equal(-95f, Pitch(pivot), 1);
        host.Run("wait 0.2");
        Assert.Equal(0f, Pitch(pivot), 1);
    }

    [Fact]
    public void BackswingSpeedsUpTheLongerTheButtonIsHeld()
    {
        Host host = Start("Level 1 PC");
        // 0.5 s from 50 towards 250 degrees a second draws 38 degrees, not 25; then one 6 degree
        // step of the swing at three times the speed.
        host.Run("hold Mouse0 0.5");
        Assert.Equal(32f, Pitch(Find("ClubPivot")), 1);
    }
}
