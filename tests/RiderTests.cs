/*
 * Drives the game scene, scene 1, with the rider script named in each Open. Key, tilt and touch
 * commands are sent, then position, rotation, the Grounded text and the trick clip are checked.
 * Expected positions count frames at the 0.02 step that appears in the asserts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RiderTests
{
    [Fact]
    public void PlayerMovementRidesTurnsSlidesAndJumps()
    {
        Open(1, "PlayerMovement");
        Assert.Equal("True", Shown<Text>("Grounded").text);
        Run("run 49");
        // With Open's frame that is 50 frames, one second at 0.02, so z of 15 is 15 units per
        // second.
        Assert.Equal(15, Rider.transform.position.z, 3);
        Run("down A");
        Assert.Equal(340, Rider.transform.rotation.eulerAngles.y, 2);
        // Holding A for one frame turns yaw to 340 and moves x by -10 × 0.02 = -0.2.
        Assert.Equal(-10 * 0.02f, Rider.transform.position.x, 3);
        Run("up A", "tilt 0.5");
        Assert.Equal(0.3f, Rider.transform.position.x, 3);
        Assert.Equal(1, Rider.transform.rotation.w, 4);
        // A touch that begins and ends at one point is a tap, and it lifts the rider within five
        // frames.
        Run("tilt 0", "touch Began 5 5", "touch Ended 5 5", "run 5");
        Assert.True(Rider.transform.position.y > 0.5f);
        Assert.Equal("False", Shown<Text>("Grounded").text);
        Run("click PlayerMovement.RestartGame");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, Rider.transform.position.z);
    }

    [Fact]
    public void PlayerMoveRidesBackwardAtItsSetSpeed()
    {
        Open(1, "PlayerMove");
        Run("run 49");
        Assert.Equal(-20, Rider.transform.position.z, 3);
        Run("click PlayerMove.SetSpeed 10", "run 49");
        Assert.Equal(-35, Rider.transform.position.z, 3);
        Run("down D");
        // One frame with D held puts x at -15 × 5 × 0.02 = -1.5.
        Assert.Equal(-15 * 5 * 0.02f, Rider.transform.position.x, 3);
        Run("up D", "tilt 0.5");
        Assert.Equal(-1, Rider.transform.position.x, 3);
        Run("click PlayerMove.RestartGame");
        Assert.Equal(0, Rider.transform.position.z);
    }

    [Theory]
    [InlineData("PlayerMovement")]
    [InlineData("PlayerMove")]
    public void TapJumpsOnlyWithTheGroundedFlagAndSwipeTricksOnlyInTheAir(string rider)
    {
        Open(1, rider);
        Animation tricks = Rider.GetComponent<Animation>();
        // The vertical swipe comes while the rider is on the ground, so it sets no trick clip.
        Run("hit Ground", "touch Began 0 0", "touch Ended 0 900");
        Assert.Null(tricks.clip);
        // An end point 5 units away, from 3 and 4, still counts as a tap and jumps.
        Run("touch Began 0 0", "touch Ended 3 4", "run 5");
        Assert.True(Rider.transform.position.y > 0.5f);
        Run("touch Began 0 0", "touch Ended 0 900");
        Assert.Equal("PlayerJump", tricks.clip);
        Run("touch Began 0 0", "touch Ended 900 0");
        Assert.Equal("RoundSkate", tricks.clip);
        // No "hit Ground" follows the landing, so the final tap finds the flag cleared and y stays
        // 0.
        Run("run 200", "touch Began 0 0", "touch Ended 0 0", "run 5");
        Assert.Equal(0, Rider.transform.position.y);
    }
}
