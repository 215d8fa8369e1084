/*
 * Runs the classic spawning loop but limits shooting with a boot ammo count. Each boot fired
 * spends one and each boot hit on a target refunds one, so in effect only misses use it up. Update
 * re-derives Cannon.EnableShooting every frame from the ammo and the finished flag. Finish keeps a
 * separate best score.
 */
using System;
using UnityEngine;
using GooglePlayGames;

[Serializable]
public class AccuracyMode : ClassicMode {
    public int InitialAmmo = 10;
    private int ammo;
    private bool finishedGame;

    public override void Start () {
        base.Start();
        this.ammo = this.InitialAmmo;
        this.finishedGame = false;
        this.Cannon.OnShoot += Cannon_OnShoot;
        this.UIManager.UpdateAmmo(this.ammo);
        this.UIManager.ShowAmmoAdvise();
    }

    /// <summary>
    /// Left empty so the power-up step that ClassicMode.Update still reaches produces no power-up
    /// in this mode.
    /// </summary>
    public override void SpawnPowerUp() {
        
    }

    public override void Update() {
        base.Update();
        // Runs after base.Update every frame, overriding the true that GameController sets when
        // the mode starts. With 0 ammo or after Finish, the cannon stays disabled.
        this.Cannon.EnableShooting = this.ammo > 0 && !this.finishedGame;
    }

    void Cannon_OnShoot(Projectile projectile) {
        if (projectile.Type == ProjectileTypes.Boot) {
            this.ammo = Mathf.Max(0, this.ammo - 1);
            this.UIManager.UpdateAmmo(this.ammo);
        }
    }

    public override void OnDonaldHit(Donald donald, Projectile projectile) {
        if (projectile.Type == ProjectileTypes.Boot) {
            this.ammo++;
            this.UIManager.UpdateAmmo(this.ammo);
        }
    }

    /// <summary>
    /// Raises the finish event directly instead of calling base.Finish, so the classic best score
    /// is left untouched. Only accuracyScore is compared, saved and reported, and the achievement
    /// needs a best above 30.
    /// </summary>
    public override void Finish () {
        this.InvokeOnFinishEvent();
        this.EnableSpawn = false;
        this.finishedGame = true;

        if (this.Score > Scores.Data.accuracyScore)
            Scores.Data.accuracyScore = this.Score;
        Scores.Save();

        if (PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportScore(Scores.Data.accuracyScore, "LEADERBOARD_ID_ACCURACY", (bool success) => {
                Debug.Log("Posted score status: " + success);
            });
        }
        if (Scores.Data.accuracyScore > 30 && PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_ACCURACY", 100.0f, (bool success) => {});
        }

        this.UIManager.ShowClassicGameOverPanel(this.Score, Scores.Data.accuracyScore);
    }

}
