/*
 * Measures the player's movement, crouch, jump, look and camera follow from the positions and
 * rotations left after timed key presses, and checks the pause menu's buttons. Forward gives the
 * distance covered by one second of forward input after any setup commands, so the speed tests
 * compare ranges rather than exact values.
 */
using UnityEngine;
using Xunit;
using static Session;

public class MovementTests
{


    /// <summary>
    /// Setup runs first, then 1 s of w plus 0.1 s to stop; the result is the z gained, 3.7 to 4.1
    /// when running.
    /// </summary>
    static float Forward(Session s, params string[] before)
    {
        s.Run(before);
        float z = PlayerBody.position.z;
        s.Run("press w", "wait 1", "release w", "wait 0.1");
        return PlayerBody.position.z - z;
    }

    [Fact]
    public void RunWalkAndSprintMoveAtTheirSpeeds()
    {
        // Running covers 3.7 to 4.1, walking after a tap of leftCtrl 1.5 to 1.8, and sprinting
        // with leftShift held 5.6 to 6.1 in that second.
        using (var s = Game()) Assert.InRange(Forward(s), 3.7f, 4.1f);
        using (var s = Game()) Assert.InRange(Forward(s, "tap leftCtrl"), 1.5f, 1.8f);
        using (var s = Game()) Assert.InRange(Forward(s, "press leftShift"), 5.6f, 6.1f);
    }

    [Fact]
    public void SprintReleasedWhileMovingFallsBackToRunSpeed()
    {
        using var s = Game();
        // Measuring starts 0.1 s after leftShift is released, and the next second must cover run
        // distance, 3.8 to 4.1.
        s.Run("press leftShift", "press w", "wait 0.5", "release leftShift", "wait 0.1");
        float z = PlayerBody.position.z;
        s.Run("wait 1");
        Assert.InRange(PlayerBody.position.z - z, 3.8f, 4.1f);
    }

    [Fact]
    public void CrouchShrinksTheControllerMovesAtCrouchSpeedAndStandsAgain()
    {
        using var s = Game();
        var controller = PlayerBody.GetComponent<CharacterController>();
        // Crouched, the controller is 1.34 high with centre 0.58 and covers 2.8 to 3.1; a second
        // tap of c restores 1.98 and 1.02 within 0.2 s, and running speed with them.
        Assert.InRange(Forward(s, "tap c"), 2.8f, 3.1f);
        Assert.Equal(1.34f, controller.height, 3);
        Assert.Equal(0.58f, controller.center.y, 3);
        s.Run("tap c", "wait 0.2");
        Assert.Equal(1.98f, controller.height, 3);
        Assert.Equal(1.02f, controller.center.y, 3);
        Assert.InRange(Forward(s), 3.7f, 4.1f);
    }

    [Fact]
    public void JumpRisesAndLandsBackOnTheGroundWithItsSounds()
    {
        using var s = Game();
        // After 0.3 s the player is above 1.5 with no landing yet; a second space in the air plays
        // no jump sound, and the landing sounds within 1.5 s, ending within 0.05 of the ground.
        string jump = s.Run("tap space", "wait 0.3");
        Assert.Contains("♪ Player: JumpingStep", jump);
        Assert.DoesNotContain("Landing", jump);
        Assert.True(PlayerBody.position.y > 1.5f);
        Assert.DoesNotContain("JumpingStep", s.Run("wait 0.3", "tap space", "wait 0.1"));
        Assert.Contains("♪ Player: LandingStep", s.Run("wait 1.5"));
        Assert.InRange(PlayerBody.position.y, -0.05f, 0.01f);
    }

    [Fact]
    public void FootstepsPlayOnlyWhileMoving()
    {
        using var s = Game();
        Assert.Contains("♪ Player: Footstep", s.Run("press d", "wait 1", "release d", "wait 0.3"));
        Assert.DoesNotContain("Footstep", s.Run("wait 1"));
    }

    [Fact]
    public void LookTurnsThePlayerAndPitchIsKeptWithinNinetyDegrees()
    {
        using var s = Game();
        s.Run("look 50 0", "wait 0.1");
        Assert.Equal(50f, PlayerBody.eulerAngles.y, 1);
        var follow = GameObject.FindGameObjectWithTag(Tags.PositionDefault).transform;
        // A pitch of -200 is clamped to -90, which localEulerAngles shows as 270; adding 20 gives
        // -70, shown as 290.
        s.Run("look 0 -200", "wait 0.1");
        Assert.Equal(270f, follow.localEulerAngles.x, 1);
        s.Run("look 0 20", "wait 0.1");
        Assert.Equal(290f, follow.localEulerAngles.x, 1);
    }

    [Fact]
    public void CamerasFollowThePlayer()
    {
        using (var s = Game())
        {
            // The camera sits exactly on the follow target, the rig trails by 0.01 to 2 after the
            // walk and closes to under a tenth of that gap within a second, and camera_follow
            // keeps an offset of 0, 2, -4.
            s.Run("press w", "wait 1", "release w");
            var follow = GameObject.FindGameObjectWithTag(Tags.PositionDefault).transform;
            Assert.Equal(follow.position, Camera.main.transform.position);
            var rig = Object.FindObjectOfType<CameraRig>().transform;
            float gap = PlayerBody.position.z - rig.position.z;
            Assert.InRange(gap, 0.01f, 2f);
            s.Run("wait 1");
            Assert.True(PlayerBody.position.z - rig.position.z < gap / 10);
            Assert.Equal(PlayerBody.position + new Vector3(0, 2, -4), Object.FindObjectOfType<camera_follow>().transform.position);
        }
        using (var s = new Session("GameScene"))
        {
            // Player and follower placed away from the origin keep the gap they were placed with.
            var follower = Object.FindObjectOfType<camera_follow>().transform;
            PlayerBody.position += new Vector3(3, 0, 5);
            follower.position += new Vector3(3, 0, 5);
            s.Run("press w", "wait 1", "release w");
            Assert.Equal(PlayerBody.position + new Vector3(0, 2, -4), follower.position);
        }
    }

    [Fact]
    public void PauseMenuFreezesTimeAndItsButtonsWork()
    {
        using var s = Game();
        // Escape stops time and frees the cursor; i while paused leaves that unchanged; escape
        // again resumes and hides the menu.
        Assert.Contains("timeScale 0 cursor None visible", s.Run("tap escape", "show"));
        Assert.Contains("timeScale 0 cursor None visible", s.Run("tap i", "show"));
        Assert.Contains("MenuPanel", s.Run("show Canvas"));
        Assert.Contains("timeScale 1 cursor Locked hidden", s.Run("tap escape", "show"));
        Assert.DoesNotContain("MenuPanel", s.Run("show Canvas"));

        // Restart after walking returns the player to z 0 and time to 1; MainMenu and Quit are
        // then checked, Quit after reloading the game scene.
        s.Run("press w", "wait 0.5", "release w", "tap escape", "click Restart", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, PlayerBody.position.z, 2);
        s.Run("tap escape", "click MainMenu");
        Assert.Equal("MainMenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        s.Run("scene GameScene", "wait 0.1", "tap escape", "click Quit");
        Assert.True(PlayerLoop.Quit);
    }
}
