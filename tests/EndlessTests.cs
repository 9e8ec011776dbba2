/*
 * Drives endless mode through the host, starting from a saved game of car 1 with one bottle and a
 * 12 m record in INFINITE_DIST1. The tests check the HUD, the no-bottle countdown, the reasons a
 * run ends and the stored record. Each test opens endless mode from the world menu and lets two
 * frames pass before its own commands. At 0.02 s a frame, frame counts convert to seconds.
 */
using Xunit;

/// <summary>Endless mode, started from btn_endless in the level menu.</summary>
public class EndlessTests
{
    const string Saved = "int\tCURRCAR\t1\nint\tCURRWORLD\t1\nint\tCAR_UNLOCKED\t1\nint\tLVL_UNLOCKED1\t1\nint\tMAXBOTTLES\t1\n"
        + "float\tSOUNDVOL\t1\nfloat\tMUSICVOL\t0.2\nfloat\tINFINITE_DIST1\t12\n";
    const string Endless = "click World1; frames 1; click btn_endless; frames 2";

    [Fact]
    public void TheRunSwitchesOnTheFollowingCameraAndShowsTheFarthestDistanceBottlesAndRecord()
    {
        string output = Game.Run(Endless + "; show Infinite_World1(Clone); show Crate0; hit Bottle Crate0; hit Wheel1 Ground1; frames 1; show Crate0; "
            + "move Car 30 2; frames 2; show Main Camera; move Car 10 2; frames 2; show Canvas", saved: Saved);
        Assert.Contains("Ground3 (100, -2, 0)", output);
        // The crate is shown once before and once after the wheel's first ground contact. Exactly
        // one kinematic=True and one kinematic=False means the bottle is held still only until
        // that contact.
        Assert.Equal(1, output.Split("kinematic=True").Length - 1);
        Assert.Equal(1, output.Split("kinematic=False").Length - 1);
        Assert.Contains("  InfiniteTerrainCamera\n", output);
        Assert.Contains("Distance (0, 0, 0)\n    Text (0, 0, 0)\n      Text \"30 m\"", output);
        Assert.Contains("BottleCount (0, 0, 0)\n    Text (0, 0, 0)\n      Text \"1\"", output);
        Assert.Contains("Record (0, 0, 0)\n    Text (0, 0, 0)\n      Text \"12 m\"", output);
    }

    [Fact]
    public void WithoutBottlesACountdownEndsTheRunAndABeatenRecordIsStored()
    {
        string output = Game.Run(Endless + "; frames 100; show GameOverCounter; hit Bottle Crate0; frames 1; show Canvas; part Bottle Crate0; "
            + "move Car 40 2; frames 499; show Canvas; frames 3; show Canvas/GameOverBox; prefs; click btn_gameovermenu; frames 1; show btn_endless", saved: Saved);
        // After 100 frames (2 s) without a bottle the countdown reads 8, and putting the bottle
        // back hides GameOverCounter. Once the bottle leaves again, the box is still off after 499
        // frames and on after 502, so the run ends about 10 s later.
        Assert.Contains("Text \"No bottles left!\\n8\"", output);
        Assert.Contains("GameOverCounter off", output);
        Assert.Contains("GameOverBox off", output);
        Assert.Contains("Text \"Keine Flaschen mehr!\"", output);
        Assert.Contains("Distance (0, 0, 0)\n      Text (0, 0, 0)\n        Text \"40 m\"", output);
        Assert.Contains("INFINITE_DIST1 = 40\n", output);
        Assert.Contains("Record (0, 0, 0)\n        Text (0, 0, 0)\n          Text \"40 m\"", output);
    }

    [Fact]
    public void AnEmptyCrateAfterTheFirstGroundContactEndsTheRunAtOnce()
    {
        string output = Game.Run(Endless + "; hit Bottle Crate0; hit Wheel1 Ground1; frames 1; hit Bottle Ground1; frames 2; show Canvas/GameOverBox; prefs", saved: Saved);
        // Here the bottle touches ground after a wheel has, which empties the crate. Two frames
        // later the box already names the lost bottles, and the unbeaten 12 m record stays stored.
        Assert.Contains("Text \"Alle Flaschen verloren\"", output);
        Assert.Contains("Record (0, 0, 0)\n      Text (0, 0, 0)\n        Text \"12 m\"", output);
        Assert.Contains("INFINITE_DIST1 = 12\n", output);
    }

    [Fact]
    public void PauseRestartMenuAndTheSoundButtonsWork()
    {
        string output = Game.Run(Endless + "; frames 48; click btn_pause; frames 100; show GameOverCounter; click btn_resume; frames 49; show GameOverCounter; "
            + "click btn_sound; click btn_music; show Canvas/btn_music; prefs; move Car 30 2; click btn_pause; click bn_restart; frames 2; show Car; "
            + "click btn_pause; click btn_menu; frames 1; click Levels/Level1; click Play; frames 2; show Crate0", saved: Saved);
        // The counter still reads 9 after the 100 paused frames and 8 only after 49 more. The
        // countdown therefore advances only while the game runs.
        Assert.Contains("Text \"No bottles left!\\n9\"", output);
        Assert.Contains("Text \"No bottles left!\\n8\"", output);
        Assert.Contains("Crossed (0, 0, 0)", output);
        Assert.Contains("SOUNDVOL = 0\n", output);
        Assert.Contains("MUSICVOL = 0\n", output);
        Assert.Contains("Car (0, 2, 0)", output);
        // Only the text after the last Crate0 at (0, 3, 0) is checked, which is the normal level
        // entered from the menu: its bottle starts off and not kinematic.
        string level = output.Split("Crate0 (0, 3, 0)").Last();
        Assert.Contains("Bottle off", level);
        Assert.DoesNotContain("kinematic=True", level);
    }
}
