/*
 * A classic-mode variant in which every spawned target is strong. Timers, multipliers, batch sizes
 * and power-ups come from ClassicMode unchanged. Finish keeps a separate best score, leaderboard
 * and achievement threshold.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using Random = UnityEngine.Random;

[Serializable]
public class RobotFrenzyMode : ClassicMode {
    public override void SpawnDonald() {
        // Ignores CanSpawnStrongDonald and the strong toggle, so strong targets appear from the
        // very first batch.
        Donald donald = this.DonaldManager.SpawnDonald(Donald.DonaldTypes.Strong);
        donald.Reset(this.livesData.StrongDonaldLives, 
            Random.Range(donaldSpawnData.MinSpeed, donaldSpawnData.MaxSpeed)
            * this.SpeedMultiplier * this.speedData.StrongDonaldSpeedMultiplier);

        if (donald.Movement is LinearMovement)
            donald.Speed *= this.speedData.LinearMovementSpeedMultiplier;
        else if (donald.Movement is BounceMovement)
            donald.Speed *= this.speedData.BounceMovementSpeedMultiplier;
    }

    public override void Finish () {
        // Raises the finish event instead of calling base.Finish, so only robotFrenzyScore is
        // compared and saved. The achievement needs a best above 100.
        this.InvokeOnFinishEvent();
        this.EnableSpawn = false;

        if (this.Score > Scores.Data.robotFrenzyScore)
            Scores.Data.robotFrenzyScore = this.Score;
        Scores.Save();

        if (PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportScore(Scores.Data.robotFrenzyScore, "LEADERBOARD_ID_ROBOT_FRENZY", (bool success) => {
                Debug.Log("Posted score status: " + success);
            });
        }
        if (Scores.Data.robotFrenzyScore > 100 && PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_ROBOT_FRENZY", 100.0f, (bool success) => {});
        }

        this.UIManager.ShowClassicGameOverPanel(this.Score, Scores.Data.robotFrenzyScore);
    }

}
