using System.Linq;
using UnityEngine;
using Xunit;

public class ClassicTests : Host
{
    [Fact]
    public void GroupsComeKillsScoreAndTheBaseEndsTheGame()
    {
        Launch();
        Run("press StartGame 1", "wait 1.1");
        Assert.InRange(Enemies.Length, 4, 6);

        PlayUntil(() => Controller.classicMode.Score > 0);
        Assert.Equal("1", Ui.labelScore.text);
        Assert.NotEmpty(Object.FindObjectsOfType<PowerUp>());

        string log = PlayUntil(() => OnScreen(Ui.panelGameOver));
        int score = Controller.classicMode.Score;
        Assert.True(Controller.classicMode.SpeedMultiplier > 1);
        Assert.Equal(score, Scores.Data.score);
        Assert.Contains("score " + score + " reported to LEADERBOARD_ID_CLASSIC", log);
        string shown = Run("wait 1.5", "show");
        Assert.Contains("panelScore: " + score, shown);
        Assert.Contains("panelClassicReplayButton: button", shown);
        Assert.DoesNotContain("buttonPause", shown);
    }

    [Fact]
    public void KilledEnemyDiesInPlaceThenGoesBackToItsPoolAndComesBackWhole()
    {
        Launch();
        Run("press StartGame 1", "wait 1.1");
        Controller.classicMode.EnableSpawn = false;
        Donald strong = Enemies.First(d => d.type == Donald.DonaldTypes.Strong);
        Enemies.Where(d => d != strong).ToList().ForEach(d => d.gameObject.SetActive(false));
        PlayUntil(() => strong.Lives < 3);
        Assert.Equal(new Color(1, 2 / 3f, 2 / 3f, 1), strong.GetComponent<Spine.Unity.SkeletonAnimation>().Skeleton.Color);

        PlayUntil(() => strong.Dead);
        Vector3 where = strong.transform.position;
        Run("wait 0.2");
        Assert.Equal(where, strong.transform.position);
        Run("wait 0.4");
        Assert.False(strong.gameObject.activeSelf);

        Donald again = Controller.GetComponent<DonaldManager>().SpawnDonald(Donald.DonaldTypes.Strong);
        again.Reset(3, 1);
        Assert.Same(strong, again);
        Assert.Equal(3, again.Lives);
        Assert.Equal(Color.white, again.GetComponent<Spine.Unity.SkeletonAnimation>().Skeleton.Color);
    }

    [Fact]
    public void BouncingEnemyFlipsAtAWall()
    {
        Launch();
        Run("press StartGame 1", "wait 1.1");
        Donald donald = Enemies[0];
        donald.Reset(1, 2, Donald.MovementTypes.Bounce);
        Run("wait 0.1");
        int side = System.Math.Sign(donald.GetComponent<Rigidbody2D>().velocity.x);
        for (int i = 0; i < 200 && System.Math.Sign(donald.GetComponent<Rigidbody2D>().velocity.x) == side; i++)
            Run("wait 0.02");
        Assert.Equal(-side, System.Math.Sign(donald.GetComponent<Rigidbody2D>().velocity.x));
        Assert.InRange(System.Math.Abs(donald.transform.position.x), 1.9f, 2.1f);
    }
}
