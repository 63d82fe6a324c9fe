/*
 * Drives the game through its text lines (frames, keys, mouse, touch, rpm, slip, speed, hitch) and
 * checks each job against the state the scene exposes afterwards. Every test but the splash one
 * starts from Drive, which builds a Game, steps past the splash and feeds the lines in order.
 * Mouse lines give a point and then any buttons down, and touch lines give a point and a phase;
 * the areas they hit follow the layout below.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, as Unity's is: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, through the example's scene and its input lines. On the
/// 960 x 640 screen: accelerator 840..940, brake 720..820, lever 600..700 (all y 20..170),
/// camera buttons 340..440 and 460..560 (y 20..100), hitch button 840..940 x 500..600.
/// </summary>
public class JobTests
{
    /// <summary>A game past its splash, on the driving scene, then fed the lines.</summary>
    internal static Game Drive(RuntimePlatform platform, float dpi, params string[] lines)
    {
        // SplashLoadsTheDrivingSceneAfterItsTime shows the splash still up at 59 frames and the
        // driving scene at 62, hence the 62 frames here.
        var game = new Game(platform, dpi);
        game.Line("frames 62");
        foreach (var line in lines)
        {
            game.Line(line);
        }
        return game;
    }

    internal static Game Drive(params string[] lines)
    {
        return JobTests.Drive(RuntimePlatform.LinuxPlayer, 0, lines);
    }

    [Fact]
    public void SplashLoadsTheDrivingSceneAfterItsTime()
    {
        var game = new Game(RuntimePlatform.LinuxPlayer, 0);
        game.Line("frames 59");
        Assert.Equal(Game.Splash, game.level);
        game.Line("frames 3");
        Assert.Equal(Game.Driving, game.level);
        Assert.NotNull(GameObject.Find("Trackor"));
    }

    [Theory]
    [InlineData(326, DisplayType.retinaIPhone, 320, 256)]
    [InlineData(270, DisplayType.normal, 160, 128)]
    public void DeviceSetUpDoublesTheWheelOnRetina(float dpi, DisplayType display, int area, float size)
    {
        // The screen size and light count are checked in the printed output, so the console is
        // captured before the game starts.
        var output = new StringWriter();
        Console.SetOut(output);
        var game = JobTests.Drive(RuntimePlatform.IPhonePlayer, dpi, "frames");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Contains("Screen Size " + dpi, output.ToString());
        Assert.Contains("num lights0", output.ToString());
        // At 326 dpi the wheel area and drawn width double the 270 dpi ones: 320 against 160, and
        // 256 against 128.
        Assert.Equal(display, DetectDevice.theDisplayType);
        Assert.Equal(area, game.steeringWheel.sizeMultiplier1);
        Assert.Equal(size, GUI.drawn.Single(d => d.texture.name == "volante").rect.width);
    }

    [Fact]
    public void AcceleratorReportsOneWhileHeld()
    {
        // The empty keys line releases every key, and one frame later forward is 0 again.
        var game = JobTests.Drive("keys up", "frames");
        Assert.Equal(1, game.pedalAcelerador.forward);
        game.Line("keys");
        game.Line("frames");
        Assert.Equal(0, game.pedalAcelerador.forward);
    }

    [Fact]
    public void BrakeReportsOneWhileHeld()
    {
        var game = JobTests.Drive("keys down", "frames");
        Assert.Equal(1, game.pedalFreno.brake);
        game.Line("keys");
        game.Line("frames");
        Assert.Equal(0, game.pedalFreno.brake);
    }

    [Fact]
    public void LeverTogglesOnClickAndItsTextureFollows()
    {
        // Button 0 over the lever (600..700 x 20..170) switches to reverse; a bare mouse line and
        // a frame release it before the next press toggles back.
        var game = JobTests.Drive("mouse 650 90 0", "frames");
        Assert.True(game.palancaCambios.palancaReversa);
        Assert.Equal("palancaReverse", game.palancaCambios.gTexture.texture.name);
        game.Line("mouse 650 90");
        game.Line("frames");
        game.Line("mouse 650 90 0");
        game.Line("frames");
        Assert.False(game.palancaCambios.palancaReversa);
        Assert.Equal("palancaForward", game.palancaCambios.gTexture.texture.name);
    }

    [Fact]
    public void TruckDrivesFromThePedalsAndSteersFromTheKeys()
    {
        // At rpm 400 the truck is in gear 1, each middle wheel gets 230 / 5 = 46 torque and no
        // brake, d steers to 30 degrees, and the pitch is 400 * 5 / 3000 + 1 ≈ 1.667.
        var game = JobTests.Drive("rpm 400", "keys w d", "frames 2");
        var truck = game.truck;
        Assert.Equal(1, truck.CurrentGear);
        Assert.Equal(230f / 5, truck.MiddleLeftWheel.motorTorque);
        Assert.Equal(230f / 5, truck.MiddleRightWheel.motorTorque);
        Assert.Equal(0, truck.MiddleLeftWheel.brakeTorque);
        Assert.Equal(30, truck.FrontLeftWheel.steerAngle);
        Assert.Equal(400f * 5 / 3000 + 1, truck.audio.pitch, 3);
    }

    [Fact]
    public void SteeringWheelTurnsIsDrawnTurnedAndEasesBack()
    {
        var game = JobTests.Drive("mouse 120 80", "frames");
        Assert.Equal(90, game.steeringWheel.angle, 2);
        Assert.Equal(0.9f, game.steeringWheel.steerAngle, 3);
        Assert.Equal(-90, game.volante.angle, 2);
        // Atan2 of M12 over M11 recovers the z rotation of the matrix the wheel texture was drawn
        // with: 90, while volante reads -90.
        var matrix = GUI.drawn.Single(d => d.texture.name == "volante").matrix.value;
        Assert.Equal(90, MathF.Atan2(matrix.M12, matrix.M11) * Mathf.Rad2Deg, 2);
        game.Line("mouse 500 400");
        game.Line("frames");
        Assert.InRange(game.steeringWheel.angle, 1, 89);
        game.Line("frames 60");
        Assert.Equal(0, game.steeringWheel.angle, 2);
    }

    [Fact]
    public void RetinaWheelTurnsOnlyWithAButtonHeld()
    {
        // With no button held the retina wheel ignores the pointer; with button 1 held, 240 160
        // gives 90 and 120 160 gives -90.
        var game = JobTests.Drive("mouse 240 160", "frames");
        Assert.Equal(0, game.steeringWheelRetina.angle);
        game.Line("mouse 240 160 1");
        game.Line("frames");
        Assert.Equal(90, game.steeringWheelRetina.angle, 2);
        game.Line("mouse 120 160 1");
        game.Line("frames");
        Assert.Equal(-90, game.steeringWheelRetina.angle, 2);
        var phone = JobTests.Drive(RuntimePlatform.Android, 0, "touch 120 160 Stationary", "frames");
        Assert.Equal(-90, phone.steeringWheelRetina.angle, 2);
        Assert.Equal(256, GUI.drawn.Single(d => d.texture.name == "volanteRetina").rect.width);
    }

    [Fact]
    public void HitchAndUnhitchTheTrailer()
    {
        // The hitch button at 880 540 works after the trigger line; unhitching reverses the joint,
        // the texture and the camera.
        var game = JobTests.Drive("hitch on", "frames", "mouse 880 540 0", "frames");
        Assert.True(game.enganche.enganchado);
        Assert.True(game.truck.AttachedTrailer);
        Assert.Same(game.truck.rigidbody, game.joint.connectedBody);
        Assert.Equal("desenganchar", game.enganche.guiEnganche.texture.name);
        Assert.False(game.follow.closeCamera);
        game.Line("mouse 880 540");
        game.Line("frames");
        game.Line("mouse 880 540 0");
        game.Line("frames");
        Assert.False(game.enganche.enganchado);
        Assert.False(game.truck.AttachedTrailer);
        Assert.Null(game.joint.connectedBody);
        Assert.True(game.follow.closeCamera);
    }

    [Fact]
    public void CameraFollowsCloseUnhitchedAndFarHitched()
    {
        // Unhitched, the camera settles at z -10 and y 7; hitched, at z -20.
        var game = JobTests.Drive("frames 90");
        Assert.Equal(-10, game.follow.transform.position.z, 1);
        Assert.Equal(7, game.follow.transform.position.y, 1);
        game.Line("hitch on");
        game.Line("mouse 880 540 0");
        game.Line("frames 90");
        Assert.Equal(-20, game.follow.transform.position.z, 1);
    }

    [Fact]
    public void CameraButtonTurnsTheTargetWhileHeld()
    {
        // Button 0 on the first camera button turns the target to 90 in 30 frames; the second
        // button brings it back to 0 in as many.
        var game = JobTests.Drive("mouse 390 60 0", "frames 30");
        Assert.Equal(90, Game.Yaw(game.cameraTarget), 1);
        game.Line("mouse 510 60 0");
        game.Line("frames 30");
        Assert.Equal(0, Game.Yaw(game.cameraTarget), 1);
    }

    [Fact]
    public void QAndETurnTheCameraTargetQFirst()
    {
        // The touch at 890 90 holds the accelerator area. With q and e both held, q wins; e alone
        // then takes 15 frames to bring 90 down to 45.
        var game = JobTests.Drive(RuntimePlatform.Android, 0, "touch 890 90 Stationary", "keys q e", "frames 30");
        Assert.Equal(90, Game.Yaw(game.cameraTarget), 1);
        game.Line("keys e");
        game.Line("frames 15");
        Assert.Equal(45, Game.Yaw(game.cameraTarget), 1);
    }

    [Fact]
    public void WheelMeshesSitOnTheGroundTurnAndLeaveSkidMarks()
    {
        // At rpm 300 a mesh turns 300 * 6 = 1800 degrees a second, 60 a frame at a 1/30 s step,
        // and rests at y 0.5, the WheelCollider's default radius above y = 0.
        var game = JobTests.Drive("rpm 300", "slip 2", "frames");
        var middle = game.meshes[2].gameObject.GetComponent<WheelAlignment>();
        var before = middle.RotationValue;
        game.Line("frames");
        Assert.Equal(300 * 6 / 30f, middle.RotationValue - before, 2);
        Assert.Equal(0.5f, game.meshes[2].position.y, 3);
        Assert.Equal(8, GameObject.all.Count(o => o.name == "SkidMark(Clone)"));
        // From y 5 the 0.6 ray (radius plus suspension distance) misses the ground, and the mesh
        // hangs at 4.9.
        game.wheels[2].transform.position = new Vector3(-1, 5, -1);
        game.Line("frames");
        Assert.Equal(4.9f, game.meshes[2].position.y, 3);
    }

    [Fact]
    public void SkidSoundStartsOnHardSlipAndFrontMeshTurns()
    {
        var game = JobTests.Drive("slip 4", "keys a", "frames 90");
        Assert.True(game.skidSound.isPlaying);
        Assert.InRange(game.skidSound.pitch, 0.9f, 1.1f);
        Assert.Equal(-30, Game.Yaw(game.meshes[0]), 1);
        game.Line("rpm 150");
        var roll = Game.Roll(game.meshes[0]);
        game.Line("frames 2");
        // Adding 540, taking mod 360 and subtracting 180 wraps the roll change into -180..180:
        // going from 350 to 20 gives (20 - 350 + 540) % 360 - 180 = 30.
        Assert.Equal(30, (Game.Roll(game.meshes[0]) - roll + 540) % 360 - 180, 1);
    }
}
