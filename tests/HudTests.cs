/*
 * Plays level 1 for 100 frames under the default English locale and again under de_DE, checking
 * the bottle count and that the pause texts follow the LANG the host starts with.
 */
using Xunit;

public class HudTests
{
    const string PlayLevel1 = "click World1; click Levels/Level1; click Play; frames 100; show Car; show Canvas";

    [Fact]
    public void LevelHudShowsTheBottlesInThePlayersLanguage()
    {
        string english = Game.Run(PlayLevel1);
        Assert.StartsWith("Car (0, 2, 0)", english);
        Assert.Contains("Text \"0/1\"", english);
        Assert.Contains("Text \"Continue\"", english);
        Assert.DoesNotContain("Exception", english);

        string german = Game.Run(PlayLevel1, lang: "de_DE.UTF-8");
        Assert.Contains("Text \"Weiter\"", german);
        Assert.Contains("Text \"Neustart\"", german);
    }
}
