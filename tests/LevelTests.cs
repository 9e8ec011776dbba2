/*
 * Plays world 1 levels through the host, mostly from saved games of car 1 holding one bottle, and
 * checks the HUD, driving, bottles, winning, losing and pause. At 0.02 s a frame, frame counts
 * convert to seconds. One test shares a single prefs file across three runs to see what persists.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Playing a level in PlayRoom: start, drive, bottles, win, lose, pause.</summary>
public class LevelTests
{
    const string Level1 = "click World1; click Levels/Level1; click Play; frames 5";
    const string TakeBottle = "hit Wheel1 FlyingBottle1; hit Bottle Crate0; frames 1";
    // A saved game of car 1 with level 1 open, and one with level 2 (timed) open too.
    const string Saved = "int\tCURRCAR\t1\nint\tCURRWORLD\t1\nint\tMAXBOTTLES\t1\nfloat\tSOUNDVOL\t1\nfloat\tMUSICVOL\t0.2\n";
    const string Level2Open = Saved + "int\tLVL_UNLOCKED1\t2\n";

    /// <summary>
    /// Returns the x velocity from the nth dump of Wheel1, counting from 0 in output order. The
    /// optional minus sign lets a negative speed parse too.
    /// </summary>
    static float Velocity(string output, int nth)
    {
        return float.Parse(Regex.Matches(output, @"Wheel1 \(.*\n +Rigidbody2D velocity=\((-?[\d.]+)")[nth].Groups[1].Value);
    }

    [Fact]
    public void StartingALevelPlacesTheCarCameraTimerAndDistanceBar()
    {
        string output = Game.Run("click World1; click Levels/Level2; click Play; frames 10; show Main Camera; show Canvas/Timer; show Bottles; "
            + "move Car 100 2; frames 1; show DistanceBar; show Main Camera", saved: Level2Open);
        Assert.Contains("Main Camera (0, 5, -10)\n  Camera background=RGBA(0.286, 0.624, 1, 1)", output);
        Assert.Contains("Timer (0, 0, 0)", output);
        Assert.Contains("Text \"60\"", output);
        Assert.Contains("Text \"0/1\"", output);
        // The distance bar puts the car icon at x 0 and the aim icon at 100, and the camera
        // follows the car to x 100.
        Assert.Contains("CarIcon (0, 500, 0)", output);
        Assert.Contains("AimIcon (100, 500, 0)", output);
        Assert.Contains("Main Camera (100, 5, -10)", output);
    }

    [Fact]
    public void WheelsOnTheGroundDriveAndBrakeUpToMaxspeedAndTheCarTiltsInTheAir()
    {
        string output = Game.Run(Level1 + "; hit Wheel1 Ground; key D 10; show Wheel1; key A 3; show Wheel1; key D 100; show Wheel1; "
            + "touch 100 3; show Wheel1; part Wheel1 Ground; key D 5; show Car; key A 10; show Car");
        // On the ground, ten D frames reach 10, three A frames brake to 1, and 100 more D frames
        // stay between 10 and 11. Touching at x 100 must cut the speed by more than 5. In the air,
        // D and A give angular velocities of 0.2 and -0.2 instead.
        Assert.Equal(10, Velocity(output, 0));
        Assert.Equal(1, Velocity(output, 1), 3);
        Assert.InRange(Velocity(output, 2), 10, 11);
        Assert.True(Velocity(output, 3) < Velocity(output, 2) - 5);
        Assert.Contains("Car (0, 2, 0)\n  Rigidbody2D velocity=(0, 0) angularVelocity=0.2 ", output);
        Assert.Contains("Car (0, 2, 0)\n  Rigidbody2D velocity=(0, 0) angularVelocity=-0.2 ", output);
    }

    [Fact]
    public void UpgradesRaiseTheSpeedsAndTheMotorFollowsTheSpeed()
    {
        string output = Game.Run(Level1 + "; hit Wheel1 Ground; move Car 0 2 5 0; frames 1; show Car",
            saved: Saved + "int\tLVL_UNLOCKED1\t1\nint\tUPGRADE_SPEED1\t3\nint\tUPGRADE_ROT1\t2\n");
        // Saved upgrade levels of 3 for speed and 2 for rotation give these car values. The
        // AudioSource volume of 0.313 is read after the car is given a velocity of 5.
        Assert.Contains("rotatespeed=3 movespeed=56 maxspeed=16 breakspeed=100", output);
        Assert.Contains("AudioSource clip=null volume=0.313", output);
    }

    [Fact]
    public void TheSecondCarDrivesItsWheelMotorsAndTilts()
    {
        string output = Game.Run(Level1 + "; key UpArrow 2; show Car; key LeftArrow 2; show Car",
            saved: Saved.Replace("CURRCAR\t1", "CURRCAR\t2") + "int\tLVL_UNLOCKED1\t1\n");
        Assert.Contains("WheelJoint2D useMotor=True motorSpeed=-1500", output);
        Assert.Contains("WheelJoint2D useMotor=False motorSpeed=-1500", output);
        Assert.Contains("angularVelocity=0.09 ", output);
    }

    [Fact]
    public void BottlesCountInTheCrateAndBreakOnTheGroundOnce()
    {
        string output = Game.Run(Level1 + "; " + TakeBottle + "; show Bottles; part Bottle Crate0; frames 1; show Bottles; "
            + "hit Bottle Crate0; hit Bottle Ground; frames 1; show Bottles; show GameControll; show BreakBottle(Clone)");
        Assert.Contains("Text \"1/1\"", output);
        // In the first run the bottle is back in the crate when it touches ground, which breaks it
        // with the sound and pieces. In the second run it touches ground only after leaving the
        // crate, which reads 0/1 but plays no bottle_break.
        Assert.Equal(2, Regex.Matches(output, "Text \"0/1\"").Count);
        Assert.Contains("SoundClip path=bottle_break", output);
        Assert.Contains("Piece2", output);

        string left = Game.Run(Level1 + "; " + TakeBottle + "; part Bottle Crate0; hit Bottle Ground; frames 1; show Bottles; show GameControll");
        Assert.Contains("Text \"0/1\"", left);
        Assert.DoesNotContain("bottle_break", left);
    }

    [Fact]
    public void WinningWithEnoughBottlesGivesCapsAndTheStarThatLastBeyondANewStart()
    {
        // GetTempFileName gives an empty file, so the first run starts with no saved keys, and all
        // three runs read and write the same prefs.
        string prefs = Path.GetTempFileName();
        string blocked = Game.Run(Level1 + "; hit Car AimTrigger; frames 1; show Wall; show Canvas/Bottles", prefs);
        // Reaching the aim without the bottle leaves the wall at x 151 in place.
        Assert.Contains("Wall (151, 0, 0)", blocked);
        string won = Game.Run(Level1 + "; " + TakeBottle + "; hit Car AimTrigger; frames 1; show Canvas/GameOverBox; prefs", prefs);
        Assert.Contains("Text \"Level complete!\"", won);
        Assert.Contains("Text \"+1\"", won);
        Assert.Contains("STAR11_1 = 1", won);
        Assert.Contains("LVL_UNLOCKED1 = 2", won);

        // A new process reading the same file sees the caps, star and unlocked level 2 stored by
        // the win.
        string again = Game.Run("click World1; frames 1; show Levels/Level1/Stars; show Levels/Level2/StartShields; prefs", prefs);
        Assert.Contains("CAPS = 1\n", again);
        Assert.Contains("STARS = 1\n", again);
        Assert.Contains("CAR_LVL1 = 1\n", again);
        Assert.Contains("WORLDSTARS1 = 1\n", again);
        Assert.Contains("  Star1 (", again);
        Assert.Contains("Locked off", again);
    }

    [Fact]
    public void TheRestartButtonComesBackThreeSecondsAfterDroppingUnderTheAim()
    {
        string output = Game.Run(Level1 + "; " + TakeBottle + "; part Bottle Crate0; frames 100; show Canvas; frames 60; show Canvas");
        string[] shows = output.Split("Canvas (0, 0, 0)");
        // shows[1] and shows[2] are the two Canvas dumps. The button is missing 100 frames (2 s)
        // after the bottle left and present at 160 frames (3.2 s).
        Assert.DoesNotContain("  btn_restart (", shows[1]);
        Assert.Contains("  btn_restart (", shows[2]);
    }

    [Fact]
    public void RunningOutOfTimeEndsTheLevelWithTheWarningAndFailureSounds()
    {
        string output = Game.Run("click World1; click Levels/Level2; click Play; frames 2510; show GameControll; frames 500; "
            + "show Canvas/GameOverBox; show GameControll; click btn_gameover; frames 1; show Levels", saved: Level2Open);
        // 2510 frames are 50.2 s of the 60 s timer, so the last-ten-seconds warning is on. 500
        // more frames pass 60 s and end the level.
        Assert.Contains("Countdown10Sec", output);
        Assert.Contains("SoundClip path=timer", output);
        Assert.Contains("Text \"Time is up!\"", output);
        Assert.Contains("SoundClip path=level_failed", output);
        Assert.Contains("Cups off", output);
        Assert.Contains("LevelCrate", output);
    }

    [Fact]
    public void APitOrSpikesEndTheLevel()
    {
        Assert.Contains("Text \"Game over!\"", Game.Run(Level1 + "; hit Car Pit; frames 1; show Canvas/GameOverBox"));
        string spikes = Game.Run("click World1; click Levels/Level3; click Play; frames 5; hit Car Spikes; frames 1; show Canvas/GameOverBox",
            saved: Saved + "int\tLVL_UNLOCKED1\t3\n");
        Assert.Contains("Text \"Game over!\"", spikes);
    }

    [Fact]
    public void PauseStopsTimeAndTheButtonsRestartGoToTheMenuAndMute()
    {
        string output = Game.Run("click World1; click Levels/Level2; click Play; frames 9; click btn_pause; frames 50; show Main Camera; "
            + "click btn_continue; frames 49; show Main Camera; click btn_sound; click btn_music; show Canvas/btn_sound; show GameControll; prefs; "
            + "click btn_sound; click btn_music; prefs; move Car 40 2; click btn_restart; frames 2; show Car; click btn_pause; click btn_menu; frames 1; show Levels",
            saved: Level2Open);
        // 59.8 is about 0.2 s off the 60, close to the 9 frames run before the pause, so the 50
        // paused frames add nothing. 49 frames after continuing it reads 58.8.
        Assert.Contains("LevelControll counter=59.8 ", output);
        Assert.Contains("LevelControll counter=58.8 ", output);
        Assert.Contains("Crossed (0, 0, 0)", output);
        Assert.Contains("SOUNDVOL = 0\n", output);
        Assert.Contains("MUSICVOL = 0\n", output);
        // Clicking both buttons again restores 1 and 0.2, the volumes saved before muting.
        Assert.Contains("SOUNDVOL = 1\n", output);
        Assert.Contains("MUSICVOL = 0.2\n", output);
        Assert.Contains("Car (0, 2, 0)", output);
        Assert.Contains("LevelCrate", output);
    }
}
