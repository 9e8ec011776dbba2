/*
 * Tests for the world and level menus, run through Game.Run, which takes a semicolon-separated
 * script of clicks, drags, hits and frame steps plus optional saved preferences, a random seed or
 * a save path, and returns a text dump. Each test builds a script, reads the dump of the objects
 * it showed and of the prefs, and checks their text, positions and on/off states. Split markers
 * such as "LevelCrate" or "UnlockTitle (0, 0, 0)" cut the dump so that each assertion looks at one
 * object or one step.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The menus of Levels1 and Worlds: level select, daily reward, unlock notices, tutorial, quests.</summary>
public class MenuTests
{
    /// <summary>
    /// Saved preferences, one tab-separated type, key and value per line. Tests append lines or use
    /// Replace on this text to set up a state.
    /// </summary>
    const string Saved = "int\tCURRCAR\t1\nint\tCURRWORLD\t1\nint\tCAR_UNLOCKED\t1\nint\tMAXBOTTLES\t1\nint\tMAXMAXBOTTLES\t6\nint\tCAPS\t10\nfloat\tMUSICVOL\t0.2\n";
    /// <summary>
    /// Opening script shared by most tests: click World1, then step one frame so the level menu is
    /// on screen before the next command.
    /// </summary>
    const string Menu = "click World1; frames 1";

    /// <summary>
    /// Adds a reward day and a PLAY_DAY timestamp set `days` before now. The invariant culture
    /// gives the date a fixed format on every machine.
    /// </summary>
    static string DaysAgo(int days, int rewardday)
    {
        return Saved + $"int\tREWARD_DAY\t{rewardday}\nstring\tPLAY_DAY\t{DateTime.Now.AddDays(-days).ToString(CultureInfo.InvariantCulture)}\n";
    }

    /// <summary>
    /// Split on "LevelCrate" puts the first crate in element 1 and the fourth in element 4. With
    /// LVL_UNLOCKED1 at 4 and stars saved only for level 1, crate 1 shows its stars with Star3 off,
    /// and crate 4 is unlocked and has no stars.
    /// </summary>
    [Fact]
    public void CratesShowStarsOpenOrLockAndOpenTheLevelBox()
    {
        // MAXBOTTLES is 1 here. The assertions expect Level4's Play button to be disabled and no
        // bottle counter to appear. The next test raises MAXBOTTLES to 6 and sees "0/2".
        string output = Game.Run(Menu + "; show Levels; click Levels/Level1; show Canvas; click btn_close; show Canvas/btn_back; "
            + "click Levels/Level4; show Play; click Play; frames 1; show Canvas/Bottles",
            saved: Saved + "int\tLVL_UNLOCKED1\t4\nint\tSTAR11_1\t1\nint\tSTAR21_1\t2\n");
        string[] crates = output.Split("LevelCrate");
        Assert.Contains("Stars (-6, -1, 0)\n      Star1 (-7, -1, 0)", crates[1]);
        Assert.Contains("Star3 off", crates[1]);
        Assert.Contains("Locked off", crates[4]);
        Assert.Contains("Stars off", crates[4]);
        // After btn_close, the Canvas shown at that step must not contain btn_back, so closing the
        // level box also hides the back button.
        Assert.DoesNotContain("  btn_back (", output.Split("Canvas (0, 0, 0)")[1]);
        Assert.Contains("Text \"Level 1\"", output);
        Assert.Contains("sprite=gamemodes_0", output);
        Assert.Matches(@"Star2 \(0, 0, 0\)\n +Image sprite=null color=RGBA\(1, 0.898, 0, 1\) enabled=True fill=1\n +Car \(0, 0, 0\)\n +Image sprite=Car2_0", output);
        Assert.Contains("Text \"200 m \"", output);
        Assert.Contains("btn_back (0, 0, 0)", output);
        Assert.Contains("Play (0, 0, 0)\n  Image sprite=null color=RGBA(1, 1, 1, 1) enabled=True fill=1\n  Button enabled=False", output);
        Assert.DoesNotContain("Text \"0/2\"", output);
    }

    [Fact]
    public void PlayLoadsTheLevelWithTheMusicOfItsMode()
    {
        // Pausing and choosing btn_menu returns to the menu in the same run, so the second Play
        // loads a level whose mode uses other music. Both clips keep the saved MUSICVOL of 0.2.
        string output = Game.Run(Menu + "; click Levels/Level1; click Play; show GameControll; click btn_pause; click btn_menu; frames 1; "
            + "click Levels/Level4; click Play; frames 1; show GameControll; show Canvas/Bottles",
            saved: Saved.Replace("CURRCAR\t1", "CURRCAR\t2").Replace("int\tMAXBOTTLES\t1", "int\tMAXBOTTLES\t6") + "int\tLVL_UNLOCKED1\t4\n");
        Assert.Contains("AudioSource clip=FunkZilla volume=0.2", output);
        Assert.Contains("AudioSource clip=Generetic_Mini_Boss volume=0.2", output);
        Assert.Contains("Text \"0/2\"", output);
    }

    [Fact]
    public void TheDailyRewardGivesCapsOnceADayAndMovesOnOrStartsAgain()
    {
        // A first claim adds 1 cap (10 to 11) and then disables the button with a "Come back
        // tomorrow" label.
        string first = Game.Run(Menu + "; click btn_reward; click btn_getreward; show btn_getreward; prefs", saved: Saved);
        Assert.Contains("CAPS = 11\n", first);
        Assert.Contains("Button enabled=False\n  Text (0, 0, 0)\n    Text \"Come back tomorrow\"", first);

        // Played one day ago with REWARD_DAY 1: the next day's amount shows "13", CAPS goes from
        // 10 to 23, and REWARD_DAY moves to 2.
        string next = Game.Run(Menu + "; click btn_reward; show Day3/Amount; click btn_getreward; prefs", saved: DaysAgo(1, 1));
        Assert.Contains("Text \"13\"", next);
        Assert.Contains("CAPS = 23\n", next);
        Assert.Contains("REWARD_DAY = 2\n", next);

        // Two days have passed, so the streak resets. REWARD_DAY becomes 0 and the claim pays 1
        // cap again, as on the first day.
        string missed = Game.Run(Menu + "; click btn_reward; click btn_getreward; prefs", saved: DaysAgo(2, 3));
        Assert.Contains("CAPS = 11\n", missed);
        Assert.Contains("REWARD_DAY = 0\n", missed);

        // Already played today: the claim changes nothing and CAPS stays at 10.
        string today = Game.Run(Menu + "; click btn_reward; click btn_getreward; prefs", saved: DaysAgo(0, 2));
        Assert.Contains("CAPS = 10\n", today);
    }

    [Fact]
    public void OnTheFifthDayTheChestOpensWithCapsOrASkinOfTheNewestUnlockedCar()
    {
        // Each fixed seed gives a repeatable chest result. Seed 1 gives caps and seed 4 gives a
        // skin for these saves.
        const string Chest = Menu + "; click btn_reward; show RewardBox; click btn_getreward; frames 200; show Chest; prefs";
        string caps = Game.Run(Chest, saved: DaysAgo(1, 3), seed: 1);
        Assert.Contains("Rewards off", caps);
        Assert.Contains("Text \"Open chest\"", caps);
        Assert.Contains("Effect (", caps);
        Assert.Contains("Reward0(Clone)", caps);
        // The caps result must fall within a range above the starting 10 rather than equal one
        // value, so the assertion bounds the random part.
        Assert.InRange(int.Parse(Regex.Match(caps, @"CAPS = (\d+)").Groups[1].Value), 10 + 25 + 6, 10 + 25 + 11);
        Assert.DoesNotContain("CAR_SKINUNLOCKED", caps);

        // The appended CAR_UNLOCKED 2 follows the one in Saved, and the test expects the skin of
        // Car2, the newest unlocked car.
        string skin = Game.Run(Chest, saved: DaysAgo(1, 3) + "int\tCAR_UNLOCKED\t2\n", seed: 4);
        Assert.DoesNotContain("Reward0(Clone)", skin);
        Assert.Contains("Car2(Clone)", skin);
        Assert.Contains("CAR_SKINUNLOCKED2 = 1", skin);
        Assert.Contains("CAPS = 35\n", skin);
    }

    [Fact]
    public void UnlockNoticesComeOneAtATimeForCarsSkinsAndWorlds()
    {
        // With 6 stars, two car notices come one after another (Car2, then Car3). After the second
        // close the box is off and CAR_UNLOCKED is saved as 3.
        string cars = Game.Run(Menu + "; show Canvas/UnlockedBox; click btn_unlockclose; frames 1; show CarImage; click btn_unlockclose; frames 1; show Canvas/UnlockedBox; prefs",
            saved: Saved + "int\tSTARS\t6\nint\tCAR_UNLOCKED\t1\n");
        Assert.Contains("Car2(Clone)", cars);
        Assert.Contains("Text \"New car unlocked!\"", cars);
        Assert.Contains("Car3(Clone)", cars);
        Assert.Contains("UnlockBox off", cars);
        Assert.Contains("CAR_UNLOCKED = 3", cars);

        // The hit commands play level 1 to its end. With CAR_LVL1 at 6, finishing unlocks skin 1
        // and resets that counter to 0.
        string skin = Game.Run(Menu + "; click Levels/Level1; click Play; frames 5; hit Wheel1 FlyingBottle1; hit Bottle Crate0; hit Car AimTrigger; "
            + "click btn_gameover; frames 1; show UnlockTitle; prefs", saved: Saved + "int\tLVL_UNLOCKED1\t1\nint\tCAR_UNLOCKED\t3\nint\tCAR_LVL1\t6\n");
        Assert.Contains("Text \"New skin unlocked!\"", skin);
        Assert.Contains("CAR_SKINUNLOCKED1 = 1", skin);
        Assert.Contains("CAR_LVL1 = 0", skin);

        // 50 stars shows the world notice with the world1 sprite and sets WORLD_UNLOCKED. The
        // 51-star run checks that a higher count also shows it.
        string world = Game.Run(Menu + "; show Canvas/UnlockedBox; prefs", saved: Saved + "int\tSTARS\t50\nint\tCAR_UNLOCKED\t3\n");
        Assert.Contains("Text \"New world unlocked!\"", world);
        Assert.Contains("CarImage (0, 0, 0)\n      Image sprite=world1 color=RGBA(1, 1, 1, 1) enabled=True", world);
        Assert.Contains("WORLD_UNLOCKED = 1", world);
        Assert.Contains("Text \"New world unlocked!\"", Game.Run(Menu + "; show UnlockTitle", saved: Saved + "int\tSTARS\t51\nint\tCAR_UNLOCKED\t3\n"));
    }

    [Fact]
    public void ACarAndASkinDueAtOnceComeOneAfterTheOther()
    {
        string output = Game.Run(Menu + "; click Levels/Level3; click Play; frames 5; hit Wheel1 FlyingBottle1; hit Bottle Crate0; hit Car AimTrigger; "
            + "click btn_gameover; frames 1; show UnlockTitle; show CarImage; click btn_unlockclose; frames 1; show UnlockTitle; show CarImage",
            saved: Saved + "int\tLVL_UNLOCKED1\t3\nint\tSTARS\t2\nint\tCAR_LVL1\t6\n");
        // Element 1 is the first notice (the car, with no Car1 clone) and element 2 is the one
        // after btn_unlockclose (the Car1 skin).
        string[] notices = output.Split("UnlockTitle (0, 0, 0)");
        Assert.Contains("Text \"New car unlocked!\"", notices[1]);
        Assert.DoesNotContain("Car1(Clone)", notices[1]);
        Assert.Contains("Text \"New skin unlocked!\"", notices[2]);
        Assert.Contains("Car1(Clone) (0, 0, 0)\n", notices[2]);
        Assert.DoesNotContain("Car2(Clone)", notices[2]);
    }

    [Fact]
    public void TheTutorialShowsUntilClosedOnceAndHelpReopensIt()
    {
        // Both runs share this temp file as their save, so closing the tutorial in the first run
        // keeps it closed when the second run starts.
        string path = Path.GetTempFileName();
        Assert.Contains("TutorialBox (", Game.Run(Menu + "; show Canvas/TutorialUI; click btn_tutorialclose; show Canvas/TutorialUI", path));
        string again = Game.Run(Menu + "; show Canvas/TutorialUI; click btn_help; show Canvas/TutorialUI", path);
        Assert.Contains("TutorialBox off", again);
        // The leading spaces select the TutorialBox nested in the dump after btn_help, as opposed
        // to the "off" line from before it.
        Assert.Contains("  TutorialBox (", again);
    }

    [Fact]
    public void TheQuestBoardShowsTheCurrentQuestAndTheNextTwo()
    {
        string output = Game.Run(Menu + "; show Quests");
        Assert.Contains("Quest1 (0, 0, 0)\n    Text \"Finish a level\"", output);
        Assert.Contains("Quest2 (0, 0, 0)\n    Text \"Collect 10 bottles\"", output);
        Assert.Contains("Quest3 (0, 0, 0)\n    Text \"Earn 3 stars\"", output);
    }

    [Fact]
    public void TheWorldsScreenShowsTheCapsScrollsBetweenItsStopsAndOpensTheLevels()
    {
        // A -960 drag settles the camera at x 8.889. A much longer drag still settles on a stop in
        // the 20s rather than at the raw drag distance. Level2 stays closed because nothing
        // unlocks it.
        string output = Game.Run("frames 1; show Canvas/Caps; drag -960; show Main Camera; drag -5000; show Main Camera; click World1; frames 1; show Levels/Level2", saved: Saved);
        Assert.Contains("Text \"10\"", output);
        Assert.Contains("Main Camera (8.889, 0, -10)", output);
        Assert.Matches(@"Main Camera \((2[0-9]\.[0-9]+), 0, -10\)", output.Split("Main Camera (8.889")[1]);
        Assert.Contains("Open off", output);
    }

    [Fact]
    public void AClickOnUiPlaysTheClickSoundAndNoDragOrUiClickOpensACrate()
    {
        // A drag over Level1 and a click that lands on btn_help over it both leave the panel off,
        // and the UI click plays the bottlecap sound. Only the plain click on Level1 opens the
        // panel.
        string output = Game.Run(Menu + "; drag 100 Levels/Level1; show Canvas/LevelBox; click btn_help Levels/Level1; show Canvas/LevelBox; show GameControll; "
            + "click Levels/Level1; show Canvas/LevelBox", saved: Saved + "int\tLVL_UNLOCKED1\t1\n");
        string[] boxes = output.Split("LevelBox (0, 0, 0)");
        Assert.Contains("Panel off", boxes[1]);
        Assert.Contains("Panel off", boxes[2]);
        Assert.Contains("SoundClip path=bottlecap_open", boxes[2]);
        Assert.Contains("  Panel (0, 0, 0)", boxes[3]);
    }
}
