/*
 * Checks the VR rig through Host commands. xr lines feed controller values to the hand animators,
 * move carries a hand in a straight line, and clicks call the follow, tutorial and menu methods.
 * Positions and directions are compared with Near.
 */
using UnityEngine;
using Xunit;
using static Play;

// Hand animation, taking the rig to the ball, putting by hand, tutorial pages and upright panels.
public class VrTests
{
    [Fact]
    public void EachHandAnimatesFromItsOwnController()
    {
        Host host = Start("Level 1 VR");
        host.Run("xr right trigger 0.7");
        host.Run("xr right grip 0.3");
        host.Run("xr left trigger 0.1");
        // Each hand reads only its own controller: the left trigger's 0.1 leaves the right hand's
        // values alone.
        Assert.Equal(0.7f, Hand("RightHand").GetFloat("Trigger"));
        Assert.Equal(0.3f, Hand("RightHand").GetFloat("Grip"));
        Assert.Equal(0.1f, Hand("LeftHand").GetFloat("Trigger"));
    }

    [Fact]
    public void HandKeepsLookingUntilAControllerConnectsAndReadsUnreadableValuesAsZero()
    {
        Host host = Start("Level 1 VR");
        host.Run("xr right grip 0.5");
        host.Run("xr right off");
        host.Run("wait 0.1");
        // While the controller is off, the last value, 0.5, stays.
        Assert.Equal(0.5f, Hand("RightHand").GetFloat("Grip"));

        // A newly connected controller has reported no values yet.
        host.Run("xr right on");
        host.Run("wait 0.02");
        // The unreadable grip reads as 0, not as the 0.5 kept while off.
        Assert.Equal(0f, Hand("RightHand").GetFloat("Grip"));
        host.Run("xr right trigger 0.9");
        Assert.Equal(0.9f, Hand("RightHand").GetFloat("Trigger"));
    }

    [Fact]
    public void FollowButtonTakesTheRigToTheStoppedBall()
    {
        Host host = Start("Level 1 VR");
        Find("Ball").position = new Vector3(2, 0.05f, 5);
        Find("Main Camera").rotation = Quaternion.Euler(0, 90, 0);
        host.Run("click OnFollowButtonPressed");
        host.Run("wait 0.4");
        Near(Vector3.zero, Find("XR Rig").position);
        host.Run("wait 0.1");
        // Yaw 90 turns (0, -0.05, -1.2) into (-1.2, -0.05, 0), so the rig lands at (0.8, 0, 5),
        // behind the ball along the camera's view. It gets there by 0.5 s and not by 0.4 s.
        Near(new Vector3(2, 0.05f, 5) + Quaternion.Euler(0, 90, 0) * new Vector3(0, -0.05f, -1.2f), Find("XR Rig").position);

        GameData.AddStroke(0);
        // MainMenu in a VR level goes to Menu VR and clears the strokes.
        host.Run("click MainMenu");
        Assert.Equal("Menu VR", Scene);
        Assert.Equal(0, GameData.TotalStrokes);
    }

    [Fact]
    public void FollowIsRefusedWhileTheBallMovesOrIsOutOfBounds()
    {
        Host host = Start("Level 1 VR");
        Ball.velocity = new Vector3(0, 0, 1);
        host.Run("click OnFollowButtonPressed");
        host.Run("wait 0.6");
        Near(Vector3.zero, Find("XR Rig").position);

        Ball.velocity = Vector3.zero;
        host.Run("touch boundary");
        host.Run("click OnFollowButtonPressed");
        host.Run("wait 0.6");
        Near(Vector3.zero, Find("XR Rig").position);
    }

    [Fact]
    public void PutterInTheHandMakesTheShot()
    {
        Host host = Start("Level 1 VR");
        Ball.drag = 0f;
        host.Run("move RightHand 0.2 1 0.8 0.1");
        // The head follows the hand's x and z but sits at the ball's height of 0.05.
        Near(new Vector3(0.2f, 0.05f, 0.8f), Find("ClubHead").position);
        host.Run("touch golfclub");
        Near(new Vector3(0, 0, 6.25f), Ball.velocity);
        Assert.Equal("Par: 2\nStrokes: 1", Text("ScoreText"));
    }

    [Fact]
    public void TutorialPagesTurnWithTheArrowsHiddenAtTheEnds()
    {
        Host host = Start("Tutorial VR");
        Assert.True(Shown("WelcomeText"));
        Assert.False(Shown("LeftArrow"));
        Assert.True(Shown("RightArrow"));

        host.Run("click RightOnClick");
        Assert.True(Shown("Instruction1"));
        Assert.False(Shown("WelcomeText"));
        Assert.True(Shown("LeftArrow"));
        // Six more clicks: Instruction2 to Instruction6, then EnjoyText.
        for (int page = 2; page <= 7; page++)
        {
            host.Run("click RightOnClick");
        }
        Assert.True(Shown("EnjoyText"));
        Assert.False(Shown("Instruction6"));
        // The right arrow hides on the last page as the left one did on the first.
        Assert.False(Shown("RightArrow"));

        host.Run("click LeftOnClick");
        Assert.True(Shown("Instruction6"));
        Assert.False(Shown("EnjoyText"));
        Assert.True(Shown("RightArrow"));
    }

    [Fact]
    public void ScorePanelKeepsItsRotationWhateverTheHandDoes()
    {
        Host host = Start("Level 1 VR");
        Find("RightHand").rotation = Quaternion.Euler(30, 90, 0);
        host.Run("move RightHand 0.5 1.2 0.4 0.1");
        // Turning the hand to (30, 90, 0) leaves the panel facing world z. Its position still
        // follows the hand, 0.2 up along the hand's own up.
        Near(new Vector3(0, 0, 1), Find("ScorePanel").forward);
        Transform hand = Find("RightHand");
        Near(hand.position + hand.rotation * new Vector3(0, 0.2f, 0), Find("ScorePanel").position);
    }
}
