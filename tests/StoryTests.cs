/*
 * Plays story mode with the Host autoplayer. One game goes through all ten waves to victory, and
 * another waits without shooting until an enemy reaches the base and the game is lost.
 */
using System;
using System.Linq;
using Xunit;

public class StoryTests : Host
{
    [Fact]
    public void WavesAreAnnouncedStrongEnemiesComeLaterAndKillingTheBossWins()
    {
        Launch();
        // Wave 1 is announced by 2.1 seconds with no enemies yet, and the first enemies arrive
        // within the next 0.2 seconds.
        Run("press StartGame 2", "wait 2.1");
        Assert.Equal("Oleada 1 / 10", Ui.labelWave.text);
        Assert.Equal("Oleada 1", Ui.labelWaveIndicator.text);
        Assert.Empty(Enemies);
        Run("wait 0.2");
        Assert.NotEmpty(Enemies);

        bool strongEarly = false, strongLater = false, boss = false;
        int secondWave = 0;
        // The check runs before each shot, recording which enemy types were alive on which wave,
        // until the story game over panel is on screen.
        PlayUntil(() =>
        {
            // The trailing space keeps Oleada 10 / 10 from counting as wave 1.
            bool early = Ui.labelWave.text.StartsWith("Oleada 1 ") || Ui.labelWave.text.StartsWith("Oleada 2 ");
            bool strong = Enemies.Any(d => d.type == Donald.DonaldTypes.Strong);
            strongEarly |= early && strong;
            strongLater |= !early && strong;
            boss |= Enemies.Any(d => d.type == Donald.DonaldTypes.Boss);
            if (Ui.labelWave.text.StartsWith("Oleada 2 "))
                secondWave = Math.Max(secondWave, Enemies.Length);
            return OnScreen(Ui.panelStoryGameOver);
        });
        Assert.False(strongEarly);
        Assert.True(strongLater);
        Assert.True(boss);
        Assert.True(secondWave > 1);
        // Winning saves 10 as the highest story level.
        Assert.Equal(10, Scores.Data.storyHighestLevel);
        string shown = Run("wait 1.5", "show");
        Assert.Contains("panelStoryLblTitle: ¡Victoria!", shown);
        Assert.Contains("panelStoryImage: spriteStoryVictorious", shown);
        Assert.Contains("panelStoryFacebookButton: button", shown);
        Assert.Contains("sound soundWin x1", shown);
    }

    [Fact]
    public void ReachingTheBaseLosesAndSavesTheWaveReached()
    {
        Launch();
        // With no shots in 12 seconds an enemy reaches the base, the lose panel offers replay but
        // no sharing, and only wave 1 is saved.
        string shown = Run("press StartGame 2", "wait 12", "show");
        Assert.Contains("panelStoryLblTitle: Fin del juego", shown);
        Assert.Contains("panelStoryReplayButton: button", shown);
        Assert.DoesNotContain("panelStoryFacebookButton", shown);
        Assert.Contains("sound soundLose x1", shown);
        Assert.Equal(1, Scores.Data.storyHighestLevel);
    }
}
