/*
 * Saves a record, clears it in memory, then launches and checks that the menu reads it back from
 * disk with Spanish labels and a signed-in player.
 */
using Xunit;

public class LaunchTests : Host
{
    [Fact]
    public void MenuShowsSpanishTextsSavedRecordsAndSignsIn()
    {
        Scores.Data.score = 12;
        Scores.Save();
        // Clearing Data before Launch means the 12 shown can only come from the saved file.
        Scores.Data = new ScoreData();

        Launch();
        string shown = Run("show");

        Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
        Assert.Contains("buttonClassicMode: Clásico", shown);
        Assert.Contains("labelClassicHighScore: 12", shown);
        Assert.Contains("muteToggle: off", shown);
    }
}
