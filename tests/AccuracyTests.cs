using Xunit;

public class AccuracyTests : Host
{
    [Fact]
    public void ThrowsSpendAmmoHitsGiveItBackAndNoThrowAtZero()
    {
        Launch();
        string shown = Run("press StartGame 3", "show");
        Assert.Contains("labelAmmo: 10", shown);
        Assert.Contains("labelAmmoAdvise: Cada acierto te devuelve la bota", shown);
        Run("tap 470 110");
        Assert.Equal("9", Ui.labelAmmo.text);

        Run("wait 1");
        PlayUntil(() => Controller.accuracyMode.Score > 0);
        int throws = Controller.cannon.soundShoot.playCount;
        DonaldManager donalds = Controller.GetComponent<DonaldManager>();
        int hits = donalds.soundFaceHit.playCount + donalds.soundMetalHit.playCount;
        Assert.Equal((10 - throws + hits).ToString(), Ui.labelAmmo.text);

        for (int i = 0; i < 50 && Ui.labelAmmo.text != "0"; i++)
            Run("tap 470 110");
        throws = Controller.cannon.soundShoot.playCount;
        Run("tap 470 110");
        Assert.Equal(throws, Controller.cannon.soundShoot.playCount);

        Run("wait 15");
        Assert.True(OnScreen(Ui.panelGameOver));
        Assert.False(Ui.labelAmmoAdvise.enabled);
        Assert.Equal(Controller.accuracyMode.Score, Scores.Data.accuracyScore);
        Assert.Equal(0, Scores.Data.score);
    }
}

public class RobotFrenzyTests : Host
{
    [Fact]
    public void OnlyStrongEnemiesComeAndTheModeKeepsItsOwnRecord()
    {
        Launch();
        Run("press StartGame 4", "wait 1.1");
        Assert.All(Enemies, d => Assert.Equal(Donald.DonaldTypes.Strong, d.type));
        PlayUntil(() => OnScreen(Ui.panelGameOver));
        Assert.True(Controller.robotFrenzyMode.Score > 0);
        Assert.Equal(Controller.robotFrenzyMode.Score, Scores.Data.robotFrenzyScore);
        Assert.Equal(0, Scores.Data.score);
    }
}
