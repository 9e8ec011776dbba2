/*
 * Runs the garage from a saved game where car 2 is unlocked with CAR_SKINUNLOCKED2 set to 1, car 3
 * is locked and 3 stars are held. The tests check what choosing cars and skins stores in
 * PlayerPrefs and shows in the garage and the next level. Cars sit 10 units apart, so cars 1, 2
 * and 3 appear at x 0, 10 and 20.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The garage (CarChoose): choosing a car, the upgrade box, skins.</summary>
public class GarageTests
{
    // Car 2 earned with one of its skins, car 3 not yet.
    const string Saved = "int\tCURRCAR\t1\nint\tCURRWORLD\t1\nint\tCAR_UNLOCKED\t2\nint\tSTARS\t3\nint\tMAXBOTTLES\t1\nint\tMAXMAXBOTTLES\t1\n"
        + "int\tLVL_UNLOCKED1\t1\nint\tCAR_SKINUNLOCKED2\t1\nfloat\tSOUNDVOL\t1\n";
    const string Garage = "click World1; frames 1; click btn_carchoose; frames 2";

    [Fact]
    public void ChoosingAnEarnedCarMarksItAndStoresItsSkinAndBottles()
    {
        string output = Game.Run(Garage + "; show Cars; click Cars/Car3/CarShield(Clone)/btn_choose; click Cars/Car2/CarShield(Clone)/btn_choose; show Cars/Car1/CarShield(Clone); "
            + "show Cars/Car2/CarShield(Clone); prefs; click btn_back; frames 1; show Levels/Level1", saved: Saved + "int\tCAR_SKIN2\t2\n");
        // 3/6 pairs the 3 saved stars with the 6 that car 3 needs. The locked car's Body image is
        // drawn black and its crate is off.
        Assert.Contains("Text \"3/6\"", output);
        Assert.Matches(@"Car3\(Clone\) \(20, 0, 0\)(\n.*)*\n +Body \(20, 0, 0\)\n +Image sprite=Car3_0_0 color=RGBA\(0, 0, 0, 1\)", output);
        Assert.Contains("Crate0 off (20, 0, 0)", output);
        Assert.Contains("CarShield(Clone) (0, 6, 0)\n  btn_choose (0, 6, 0)", output);
        Assert.Contains("CarShield(Clone) (10, 6, 0)\n  btn_choose off (10, 6, 0)", output);
        Assert.Contains("  btn_chosen (10, 6, 0)", output);
        // Choosing car 2 keeps the CAR_SKIN2 of 2 appended to the saved lines and raises
        // MAXBOTTLES from 1 to 6.
        Assert.Contains("CURRCAR = 2\n", output);
        Assert.Contains("CAR_SKIN2 = 2\n", output);
        Assert.Contains("MAXBOTTLES = 6\n", output);
        // Car 3 needs 6 stars, so its choose button takes no click; choosing it would make the best 8.
        Assert.Contains("MAXMAXBOTTLES = 6\n", output);
        Assert.Contains("LevelCrate", output);
    }

    [Fact]
    public void TheCameraStartsOverTheCurrentCarAndScrollsUntilTheUpgradeBoxOpens()
    {
        string output = Game.Run(Garage + "; show Main Camera; drag 960; show Main Camera; click Cars/Car2/CarShield(Clone)/btn_chosen; show CarUpgradeBox; "
            + "drag 960; show Main Camera; click btn_upgradeclose; drag 960; show Main Camera", saved: Saved.Replace("CURRCAR\t1", "CURRCAR\t2"));
        Assert.Contains("Main Camera (10, 0, -10)", output);
        // The camera starts at x 10 over car 2, and a 960 drag brings it to 1.111. The second
        // 1.111 comes after the drag made while the upgrade box is open, which leaves the camera
        // still. Only after the box is closed does a drag move it below 0.
        Assert.Equal(2, Regex.Matches(output, @"Main Camera \(1\.111, 0, -10\)").Count);
        Assert.Contains("UpgradePanel (0, 0, 0)", output);
        Assert.Matches(@"Main Camera \(-[\d.]+, 0, -10\)", output);
    }

    [Fact]
    public void SkinsAreChosenAtTheCentreWhenUnlockedAndShowInTheNextLevel()
    {
        string output = Game.Run(Garage + "; click Cars/Car2/CarShield(Clone)/btn_choose; click Cars/Car2/CarShield(Clone)/btn_chosen; click btn_skins; frames 1; show Skins; "
            + "move Skins -6 0; frames 1; click btn_chooseskin; show Info; show GameControll; move Skins -3 0; frames 1; click btn_chooseskin; show Info; "
            + "show GameControll; prefs; click btn_skinclose; frames 1; show CarUpgradeBox; click btn_back; frames 1; click Levels/Level1; click Play; frames 2; show Body",
            saved: Saved);
        // The strip holds three skin boxes, and the one at x 6 is locked. Moving Skins by -6
        // centres that box, so choosing it gives the locked text and Error sound. Moving Skins to
        // -3 centres an unlocked box, which is chosen and stored as CAR_SKIN2 = 1.
        Assert.Equal(3, Regex.Matches(output, @"SkinBox\(Clone\)").Count);
        Assert.Matches(@"SkinBox\(Clone\) \(6, 0, 0\)\n +Lock \(", output);
        Assert.Matches(@"SkinBox\(Clone\) \(0, 0, 0\)\n +Lock off.*(\n.*)*?\n +Selection \(0, 0, 0\)", output);
        Assert.Contains("Text \"This skin is locked\"", output);
        Assert.Contains("SoundClip path=Error", output);
        Assert.Contains("Text \"Skin selected\"", output);
        Assert.Contains("SoundClip path=Menu_Select", output);
        Assert.Contains("CAR_SKIN2 = 1\n", output);
        Assert.Contains("UpgradePanel (0, 0, 0)", output);
        Assert.Contains("Skins (-3, 0, 0)\n        Row\n      CenterPoint", output);
        // In the next level the car body's sprite follows the skin just chosen in the garage.
        Assert.Contains("Body (0, 2, 0)\n  SpriteRenderer sprite=Car2_1_0", output);
    }

    [Fact]
    public void ChoosingACarWithFewerBottlesKeepsTheBestAfterANewStart()
    {
        string output = Game.Run(Garage + "; click Cars/Car1/CarShield(Clone)/btn_choose; prefs",
            saved: Saved.Replace("CURRCAR\t1", "CURRCAR\t2").Replace("MAXMAXBOTTLES\t1", "MAXMAXBOTTLES\t6"));
        // MAXMAXBOTTLES is read from a saved 6 and must not fall when car 1, with a single bottle,
        // is chosen.
        Assert.Contains("MAXBOTTLES = 1\n", output);
        Assert.Contains("MAXMAXBOTTLES = 6\n", output);
    }
}
