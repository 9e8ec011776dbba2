/*
 * Plays levels of world 1 through the host and checks spawners, crate bottles, stones, ice, the
 * moving block, the rival, background layers, and the power-ups and their shop. Play opens the
 * given level and runs 5 frames before the script, so every count in a script adds to those 5. At
 * 0.02 s a frame, 500 frames are 10 s.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Level objects, the rival, the background and the power-ups.</summary>
public class LevelObjectTests
{
    const string Saved = "int\tCURRCAR\t1\nint\tCURRWORLD\t1\nint\tMAXBOTTLES\t1\nfloat\tSOUNDVOL\t1\nint\tLVL_UNLOCKED1\t4\n";
    const string Powerups = "int\tPOWERUP_FILL\t1\nint\tPOWERUP_FREEZE\t1\nint\tPOWERUP_BOOST\t1\n";
    const string Owned = Saved + Powerups;
    const string TakeBottle = "hit Wheel1 FlyingBottle1; hit Bottle Crate0; frames 1";
    // Car 2, whose crate holds more bottles than the aims need.
    static readonly string Car2 = Saved.Replace("CURRCAR\t1", "CURRCAR\t2").Replace("MAXBOTTLES\t1", "MAXBOTTLES\t6");

    static string Play(int level, string script, string prefs = Saved)
    {
        return Game.Run($"click World1; click Levels/Level{level}; click Play; frames 5; {script}", saved: prefs);
    }

    [Fact]
    public void SpawnersDropBottlesWhoseMarkerStaysAtTheTopUntilTheyComeIntoView()
    {
        string output = Play(1, "frames 255; show Bottle(Clone); move Bottle(Clone) 40 8; frames 1; show Bottle(Clone)");
        // Multiline mode anchors ^ to each line start, and the lazy skip reaches the first Marker
        // indented under the spawned bottle. The bottle's x must lie between 35 and 45, with the
        // bottle at y 15 and its marker at y 10.
        Match spawned = Regex.Match(output, @"^Bottle\(Clone\) \(([\d.]+), 15, 0\)\n(?:.*\n)*?  Marker \(([\d.]+), 10, 0\)", RegexOptions.Multiline);
        Assert.True(spawned.Success, output);
        Assert.InRange(float.Parse(spawned.Groups[1].Value), 35, 45);
        Assert.DoesNotContain("Marker", output.Split("Bottle(Clone) (40, 8, 0)")[1]);

        string zone = Play(3, "frames 205; show Bottle(Clone)");
        Assert.Matches(@"Bottle\(Clone\) \((3[5-9]|4[0-5])[\d.]*, 15, 0\)", zone);
    }

    [Fact]
    public void FlyingBottlesAndTheBrewerySwitchOnCrateBottles()
    {
        string flying = Play(2, "hit Car FlyingBottle1; hit Wheel2 FlyingBottle2; frames 1; show Crate0", Car2);
        // The pattern of two spaces, Bottle and ( counts only bottles that are switched on, since
        // off ones read Bottle off. Two hits therefore give 2, and the brewery fills all 3 places
        // of a crate with MAXBOTTLES 3.
        Assert.Equal(2, Regex.Matches(flying, @"  Bottle \(").Count);
        string brewery = Play(3, "hit Car Brewery; frames 1; show Crate0", Car2.Replace("MAXBOTTLES\t6", "MAXBOTTLES\t3"));
        Assert.Equal(3, Regex.Matches(brewery, @"  Bottle \(").Count);
    }

    [Fact]
    public void TheStonezoneSpawnsStonesWithItsCountdownUntilItsTimeIsOver()
    {
        string output = Play(2, "hit Car Stonezone; frames 105; show Canvas/StonezoneTime; show Stonezone; show Shield1; frames 200; show Canvas; show Shield1");
        Assert.Contains("Text \"3\"", output);
        Assert.Contains("Warning (", output);
        Assert.Contains("Shield1 (55, 0, 0)\n  SpriteRenderer sprite=null color=RGBA(1, 1, 1, 1) enabled=False", output);
        Assert.Contains("Shield1 (55, 0, 0)\n  SpriteRenderer sprite=null color=RGBA(1, 1, 1, 1) enabled=True", output);
        Assert.Contains("StonezoneTime off", output);
        Assert.Contains("Spawning maxtime=2 mintime=1 spawnpoint1=Spawn1 spawnpoint2=Spawn2 selectedobj=1 spawnobject=Stone spawning=True", output);
    }

    [Fact]
    public void AStoneCostsABottleAndBreaksIntoFragmentsThatVanish()
    {
        string output = Play(2, TakeBottle + "; frames 305; show Stone(Clone); hit Stone(Clone) Bottle; frames 1; show Bottles; show Crate0; show BreakStone(Clone); frames 200; show BreakStone(Clone)");
        Assert.Contains("Marker (", output);
        Assert.Contains("Text \"0/1\"", output);
        Assert.DoesNotContain("  Bottle (", output);
        Assert.Contains("Fragment2 (", output);
        // After 200 frames the broken stone is gone, so the host reports that there is no object
        // BreakStone(Clone).
        Assert.Contains("error: no object BreakStone(Clone)", output);
    }

    [Fact]
    public void IceBreaksAfterItsTimeAndTheBlockTurnsBackPastItsStops()
    {
        string output = Play(2, "hit Wheel1 BreakableIce; frames 51; show BreakableIce; show MovingBlock; frames 82; show MovingBlock; frames 150; show BreakableIce");
        // 51 frames after the wheel touches it, the ice hides its own renderer and shows a Broken
        // child at (30, -1). 150 frames later the ice object is gone.
        Assert.Contains("BreakableIce (30, -1, 0)\n  SpriteRenderer sprite=null color=RGBA(1, 1, 1, 1) enabled=False", output);
        Assert.Contains("  Broken (30, -1, 0)", output);
        Assert.Contains("error: no object BreakableIce", output);
        Assert.Contains("MovingBlock horizontal=True startonotherside=False moveSpeed=-0.05", output);
        Assert.Contains("MovingBlock horizontal=True startonotherside=False moveSpeed=0.05", output);
        // Every shown x of the block lies within about 2 units of 120, and its moveSpeed reads
        // both -0.05 and 0.05, so it turns around at its stops.
        foreach (Match m in Regex.Matches(output, @"MovingBlock \(([\d.]+), 0, 0\)"))
            Assert.InRange(float.Parse(m.Groups[1].Value), 117.9f, 122.1f);
    }

    [Fact]
    public void TheRivalDrivesRightsItselfShowsItsDistanceAndCanWin()
    {
        string output = Play(4, "hit EnemyWheel1 Ground; frames 10; show EnemyWheel1; move EnemyCar -3 1 9 0; frames 5; show EnemyWheel1; "
            + "part EnemyWheel1 Ground; move EnemyCar -3 1 0 0 60; frames 50; show EnemyCar; move EnemyCar -3 1 40 0 35; frames 2; show EnemyCar; move EnemyCar 40 1; frames 1; show EnemyInfo; "
            + "move EnemyCar -30 1; frames 1; show EnemyInfo; hit EnemyCar Goal; frames 1; show Canvas/GameOverBox", Car2);
        Assert.Equal(2, Regex.Matches(output, @"EnemyWheel1 \(-4, 0, 0\)\n  Rigidbody2D velocity=\(6, 0\)").Count);
        Assert.Matches(@"EnemyCar \(-3, 1, 0\) rot=[0-9]\.", output);
        Assert.Contains("EnemyCar movespeed=20 ", output);
        // With the rival placed at x 40 and then at x -30, its info reads 40 m and 30 m. Its
        // reaching the Goal ends the level with the rival's win text.
        Assert.Contains("Text \"40 m\"", output);
        Assert.Contains("Text \"30 m\"", output);
        Assert.Contains("Text \"The rival was faster!\"", output);
    }

    [Fact]
    public void TheSkyFollowsTheCameraCloudsWrapAndTheParallaxLayersMove()
    {
        string output = Play(1, "move Car 50 2; frames 1; show BG_Sky; show Cloud1; move Cloud1 214.999 8; frames 2; show Cloud1");
        // The sky's x follows the car to 50, and a cloud placed at 214.999 wraps to -30 within two
        // frames.
        Assert.Contains("BG_Sky (50, -4, 0)", output);
        Assert.Contains("Cloud LAYER_NAME=Background1", output);
        Assert.Matches(@"Cloud1 \(1[01]\.[\d]+, 8, ", output);
        Assert.Contains("Cloud1 (-30, 8, ", output);

        string worlds = Game.Run("key LeftArrow 10; show Background; key RightArrow 20; show Background");
        Assert.Contains("FreeParallax Speed=15\n", worlds);
        Assert.Contains("FreeParallax Speed=-15\n", worlds);
    }

    [Fact]
    public void PowerupButtonsAreHiddenWhenNoneIsOwned()
    {
        string output = Play(1, "show Powerups");
        Assert.Contains("btn_fill off", output);
        Assert.Contains("btn_freeze off", output);
        Assert.Contains("btn_boost off", output);
    }

    [Fact]
    public void FreezeHoldsTheBottlesStillForTenSeconds()
    {
        string output = Play(1, TakeBottle + "; click btn_freeze; frames 248; show Crate0; show btn_freeze; frames 260; show Crate0; prefs", Owned);
        Assert.Contains("SpriteRenderer sprite=beerbottle_freeze", output);
        Assert.Contains("kinematic=True", output);
        // The freeze starts just after the bottle is taken. At 248 frames (4.96 s) into its 10 s,
        // the button's fill must read 0.4 or 0.5. After 260 more frames (508 in all) the normal
        // bottle sprite is back.
        Assert.Matches(@"btn_freeze \(0, 0, 0\)\n  Image sprite=null color=.* enabled=True fill=0\.[45]", output);
        Assert.Contains("SpriteRenderer sprite=beerbottle ", output);
        Assert.Contains("POWERUP_FREEZE = 0", output);
    }

    [Fact]
    public void BoostRaisesTheWheelSpeedsForTenSecondsThenRestoresThem()
    {
        string output = Play(1, "hit Wheel1 Ground; click btn_boost; key D 20; show Wheel1; frames 500; key D 1; show Wheel1; prefs", Owned);
        // While boosted, the driving wheel reaches 40. After 500 frames (10 s), one more D frame
        // gives 10, the unboosted speed.
        Assert.Contains("Wheel1 (-1, 1, 0)\n  Rigidbody2D velocity=(40, 0)", output);
        Assert.Contains("Wheel1 (-1, 1, 0)\n  Rigidbody2D velocity=(10, 0)", output);
        Assert.Contains("POWERUP_BOOST = 0", output);
    }

    [Fact]
    public void FillPutsAFullCrateHoldingOneMoreBottle()
    {
        string output = Play(1, TakeBottle + "; click btn_fill; frames 1; show Crates; show Powerups; click btn_fill; prefs", Car2 + Powerups);
        // Fill swaps Crate0 for a Crate0(Clone) at (0, 3, 0) whose two bottles show at four
        // spaces. The second click meets a button that is off, so the stored count stays at 0.
        Assert.Contains("Crate0(Clone) (0, 3, 0)", output);
        Assert.DoesNotContain("  Crate0 (", output);
        Assert.Equal(2, Regex.Matches(output, @"    Bottle \(").Count);
        Assert.Contains("btn_fill off", output);
        Assert.Contains("POWERUP_FILL = 0", output);
    }

    [Fact]
    public void TheShopSellsForCapsAndRefusesWithTooFew()
    {
        string output = Game.Run("click World1; click btn_powerups; show Canvas; click btn_buyboost; show Description; prefs; click btn_shopclose; show Canvas/btn_back",
            saved: "int\tCAPS\t3\n");
        // The slice between the Canvas header and PowerupsPanel is the Canvas dump up to the
        // panel. btn_back must not be among its active children while the shop is open.
        Assert.DoesNotContain("  btn_back (", output.Split("PowerupsPanel")[0].Split("Canvas (0, 0, 0)")[1]);
        Assert.Contains("Text \"1x Powerup gekauft\"", output);
        Assert.Contains("POWERUP_BOOST = 1", output);
        Assert.Contains("btn_back (0, 0, 0)", output);

        string broke = Game.Run("click World1; click btn_powerups; click btn_buyfill; show Description; prefs");
        Assert.Contains("Text \"Zu wenig Bierdeckel gesammelt!\"", broke);
        Assert.DoesNotContain("POWERUP_FILL", broke);
    }
}
