/*
 * Checks the rules under the jobs through JobTests.Drive, so each game starts on the driving scene
 * past the splash. Several tests run a desktop and an Android game side by side, where mouse and
 * key axes on one and touches on the other reach the same controls by different rules.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, through the same scene and lines as JobTests.</summary>
public class RuleTests
{
    [Fact]
    public void GearsShiftUpAndDownOrStay()
    {
        // rpm 1000 gives gear 3; 100 leaves it there, and 150 gives gear 0.
        var game = JobTests.Drive("rpm 1000", "frames");
        Assert.Equal(3, game.truck.CurrentGear);
        game.Line("rpm 100");
        game.Line("frames");
        Assert.Equal(3, game.truck.CurrentGear);
        game.Line("rpm 150");
        game.Line("frames");
        Assert.Equal(0, game.truck.CurrentGear);
    }

    [Fact]
    public void SpeedCapsCutTheDriveForwardAndInReverse()
    {
        // Forward drive is cut at speed 7; in reverse, speed 2 gives -230 / 8 = -28.75 torque and
        // speed 4 cuts it.
        var game = JobTests.Drive("keys w", "speed 7", "frames 2");
        Assert.Equal(0, game.truck.MiddleLeftWheel.motorTorque);
        game.Line("mouse 650 90 0");
        game.Line("speed 2");
        game.Line("frames 2");
        Assert.Equal(-230f / 8, game.truck.MiddleLeftWheel.motorTorque);
        game.Line("speed 4");
        game.Line("frames");
        Assert.Equal(0, game.truck.MiddleRightWheel.motorTorque);
    }

    [Fact]
    public void IdleBrakeOnlyWithNoPedal()
    {
        // No pedal leaves a brake of 50, the brake pedal gives 1000, and the accelerator gives 0.
        var game = JobTests.Drive("frames");
        Assert.Equal(50, game.truck.MiddleLeftWheel.brakeTorque);
        game.Line("keys s");
        game.Line("frames 2");
        Assert.Equal(1000, game.truck.MiddleLeftWheel.brakeTorque);
        game.Line("keys w");
        game.Line("frames 2");
        Assert.Equal(0, game.truck.MiddleRightWheel.brakeTorque);
    }

    [Fact]
    public void PhoneSteersFromTheWheelAloneDesktopFromTheAxisFirst()
    {
        // On desktop the a key beats the wheel's 90 degrees, giving -30; once it is released, the
        // wheel gives 18. On Android the a key is ignored and the touched wheel gives 18.
        var desktop = JobTests.Drive("mouse 120 80", "keys a", "frames 2");
        Assert.Equal(-30, desktop.truck.FrontLeftWheel.steerAngle);
        desktop.Line("keys");
        desktop.Line("frames");
        Assert.Equal(18, desktop.truck.FrontRightWheel.steerAngle, 2);
        var phone = JobTests.Drive(RuntimePlatform.Android, 0, "keys a", "touch 120 80 Began", "frames 2");
        Assert.Equal(18, phone.truck.FrontLeftWheel.steerAngle, 2);
    }

    [Fact]
    public void LeverTogglesOncePerTap()
    {
        var desktop = JobTests.Drive("mouse 650 90 0", "frames 3");
        Assert.True(desktop.palancaCambios.palancaReversa);
        // A touch toggles the lever on Ended, not on Began, and a held desktop button toggles it
        // once.
        var phone = JobTests.Drive(RuntimePlatform.Android, 0, "touch 650 90 Began", "frames 2");
        Assert.False(phone.palancaCambios.palancaReversa);
        phone.Line("touch 650 90 Ended");
        phone.Line("frames 2");
        Assert.True(phone.palancaCambios.palancaReversa);
    }

    [Fact]
    public void HitchingNeedsTheTriggerUnhitchingDoesNot()
    {
        // Once hitched, hitch off clears permitirEnganchar but keeps the button enabled, so a tap
        // still unhitches.
        var game = JobTests.Drive(RuntimePlatform.Android, 0, "touch 880 540 Began", "frames");
        Assert.False(game.enganche.enganchado);
        game.Line("hitch on");
        game.Line("frames");
        game.Line("touch 880 540 Began");
        game.Line("frames");
        game.Line("hitch off");
        game.Line("frames");
        Assert.True(game.enganche.enganchado);
        Assert.False(game.enganche.permitirEnganchar);
        Assert.True(game.enganche.guiEnganche.enabled);
        game.Line("touch 880 540 Began");
        game.Line("frames");
        Assert.False(game.enganche.enganchado);
    }

    [Fact]
    public void TriggerOffersHitchingOnlyForTheTrailerHitch()
    {
        var game = JobTests.Drive();
        // Only an object tagged EngancheAcoplado makes the trigger offer hitching; retagging it
        // shows the button at the next frame.
        game.trailerHitch.gameObject.tag = "Untagged";
        game.Line("hitch on");
        game.Line("frames");
        Assert.False(game.enganche.permitirEnganchar);
        Assert.False(game.enganche.guiEnganche.enabled);
        game.trailerHitch.gameObject.tag = "EngancheAcoplado";
        game.Line("frames");
        Assert.True(game.enganche.permitirEnganchar);
        Assert.True(game.enganche.guiEnganche.enabled);
        game.Line("hitch off");
        game.Line("frames");
        Assert.False(game.enganche.permitirEnganchar);
        Assert.False(game.enganche.guiEnganche.enabled);
    }

    [Fact]
    public void SteeringWheelHoldsAtTheStopPastHalfATurn()
    {
        // At 79 1 the wheel is free; at 81 1 it holds at the right stop near 179.27 degrees, with
        // steerAngle -1.
        var game = JobTests.Drive("mouse 79 1", "frames");
        Assert.Null(game.volante.trabado);
        game.Line("mouse 81 1");
        game.Line("frames 2");
        Assert.Equal("derecha", game.volante.trabado);
        Assert.Equal(179.27f, game.volante.angle, 1);
        Assert.Equal(-1, game.steeringWheel.steerAngle);
    }

    [Fact]
    public void CameraTargetEasesBackWhenNothingIsHeld()
    {
        // Once released, the target eases back: part-way after a frame and 0 within 240; on
        // Android an empty touch line ends the hold.
        var game = JobTests.Drive("mouse 390 60 0", "frames 30", "mouse 390 60", "frames");
        Assert.InRange(Game.Yaw(game.cameraTarget), 1, 89);
        game.Line("frames 240");
        Assert.Equal(0, Game.Yaw(game.cameraTarget), 1);
        var phone = JobTests.Drive(RuntimePlatform.Android, 0, "touch 390 60 Stationary", "frames 30", "touch", "frames");
        Assert.InRange(Game.Yaw(phone.cameraTarget), 1, 89);
    }

    [Fact]
    public void TrailerWheelsLockTheJointAndFollowTheTruckOnlyWhileHitched()
    {
        // Unhitched, the joint is free on z and the trailer wheels brake at 1000; hitched, the
        // joint locks, the brake is 0, and the trailer mesh turns 60 degrees a frame at the
        // truck's 300 rpm.
        var game = JobTests.Drive("rpm 100", "frames");
        var wheel = game.meshes[4].gameObject.GetComponent<WheelAlignment>();
        Assert.Equal(ConfigurableJointMotion.Free, game.joint.zMotion);
        Assert.Equal(1000, game.trailerWheels[0].brakeTorque);
        game.Line("hitch on");
        game.Line("mouse 880 540 0");
        game.Line("frames 2");
        Assert.Equal(ConfigurableJointMotion.Locked, game.joint.zMotion);
        Assert.Equal(0, game.trailerWheels[0].brakeTorque);
        game.truck.MiddleLeftWheel.rpm = 300;
        var before = wheel.RotationValue;
        game.Line("frames");
        Assert.Equal(300 * 6 / 30f, wheel.RotationValue - before, 2);
    }
}
