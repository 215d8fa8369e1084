/*
 * Drives an endless wave mode. While spawning is enabled, Update counts down one timer that spawns
 * a random-size batch of targets and another that raises the speed and spawn-rate multipliers up
 * to their caps. A kill counter triggers a power-up when it runs out. The nested serializable
 * classes hold the tunable settings those steps read. Kills raise Score, any target reaching the
 * base ends the game, and Finish keeps the best score, reports it to Google Play Games and shows
 * the game-over panel. Subclasses override the spawn and finish hooks.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using Random = UnityEngine.Random;

[Serializable]
public class ClassicMode : GameMode {
    [Serializable]
    public class DonaldSpawner {
        public float MinSpawnTime = 1.0f;
        public float MaxSpawnTime = 2.0f;
        public int MinDonalds = 4;
        public int MaxDonalds = 6;
        public float MinSpeed = 1.0f;
        public float MaxSpeed = 2.0f;
        public float StrongDonaldDelay = 1.0f;
    }

    [Serializable]
    public class IncrementalData {
        /// <summary>
        /// This time are seconds for incrementing the speed
        /// and spawn time multipliers
        /// </summary>
        public float IncrementTime = 1.0f;
        public float SpeedMultiplierIncrement = 0.2f;
        public float MaxSpeedMultiplier = 2.0f;
        public float SpawnTimeIncrement = 0.2f;
        public float MaxSpawnTimeIncrement = 2.0f;
    }

    [Serializable]
    public class SpeedData {
        public float WeakDonaldSpeedMultiplier = 1.0f;
        public float StrongDonaldSpeedMultiplier = 1.0f;
        public float LinearMovementSpeedMultiplier = 1.0f;
        public float BounceMovementSpeedMultiplier = 1.0f;
    }

    [Serializable]
    public class LivesData {
        public int WeakDonaldLives = 1;
        public int StrongDonaldLives = 3;
    }

    [Serializable]
    public class PowerUpSpawner {
        public int SpawnScoreDelay = 1;
        public float MinSpeed = 1.0f;
        public float MaxSpeed = 2.0f;
    }

    public DonaldSpawner donaldSpawnData = new DonaldSpawner();
    public IncrementalData incrementalData = new IncrementalData();
    public SpeedData speedData = new SpeedData();
    public LivesData livesData = new LivesData();
    public PowerUpSpawner powerUpSpawner = new PowerUpSpawner();

    public int Score { get; set; }
    public bool EnableSpawn { get; set; }
    public float SpeedMultiplier { get; set; }
    public float SpawnTimeMultiplier { get; set; }
    
    private float donaldSpawnTime;
    private int spawnScoreDelay;
    private float incrementTime;
    private float elapsedTime;

    private bool strong;

    /// <summary>
    /// elapsedTime only grows while EnableSpawn is true. Strong spawns therefore start
    /// StrongDonaldDelay seconds of active spawning after Start.
    /// </summary>
    protected virtual bool CanSpawnStrongDonald {
        get {return this.elapsedTime > this.donaldSpawnData.StrongDonaldDelay;}
    }

    public ClassicMode() {
        this.Score = 0;
        this.SpeedMultiplier = 1.0f;
        this.SpawnTimeMultiplier = 1.0f;
        // The first batch always arrives after one second whatever MinSpawnTime and MaxSpawnTime
        // are, because ResetSpawnTime runs only after a batch has spawned.
        this.donaldSpawnTime = 1.0f;
        this.incrementTime = 1.0f;
        this.elapsedTime = 0.0f;
    }

    public override void Start () {
        base.Start();
        this.EnableSpawn = true;
        // Only the power-up kill counter is armed here. The spawn and increment timers keep their
        // constructor values.
        this.ResetScoreDelay();
    }

    protected virtual void ResetSpawnTime() {
        // The delay shrinks as SpawnTimeMultiplier grows and lengthens as MovementTimeScale drops.
        // For example, a random 1.5 with multiplier 1.5 and time scale 0.5 gives 1.5 × (1/1.5) ×
        // (1/0.5) = 2 seconds.
        this.donaldSpawnTime = Random.Range(this.donaldSpawnData.MinSpawnTime, this.donaldSpawnData.MaxSpawnTime)
            * (1 / this.SpawnTimeMultiplier) * (1 / this.DonaldManager.MovementTimeScale);
    }

    protected virtual void ResetIncrementTime() {
        this.incrementTime = this.incrementalData.IncrementTime;
    }

    protected virtual void ResetScoreDelay() {
        this.spawnScoreDelay = this.powerUpSpawner.SpawnScoreDelay;
    }

    public virtual void SpawnDonald() {
        Donald donald = null;

        // strong starts false and flips after every spawn once strong spawns are allowed. From
        // then on, types alternate weak, strong, weak; before the delay, every spawn is weak.
        if (this.CanSpawnStrongDonald && this.strong) {
            donald = this.DonaldManager.SpawnDonald(Donald.DonaldTypes.Strong);
            // Speed is random base × SpeedMultiplier × type multiplier. Donald.Reset then picks
            // the movement, whose multiplier is applied below on top. For example, 1.5 × 1.4 × 1
            // gives 2.1 before the movement factor.
            donald.Reset(this.livesData.StrongDonaldLives, 
                    Random.Range(donaldSpawnData.MinSpeed, donaldSpawnData.MaxSpeed)
                    * this.SpeedMultiplier * this.speedData.StrongDonaldSpeedMultiplier);
        } else {
            donald = this.DonaldManager.SpawnDonald(Donald.DonaldTypes.Weak);
            donald.Reset(this.livesData.WeakDonaldLives,
                    Random.Range(donaldSpawnData.MinSpeed, donaldSpawnData.MaxSpeed)
                    * this.SpeedMultiplier * this.speedData.WeakDonaldSpeedMultiplier);
        }

        if (donald.Movement is LinearMovement)
            donald.Speed *= this.speedData.LinearMovementSpeedMultiplier;
        else if (donald.Movement is BounceMovement)
            donald.Speed *= this.speedData.BounceMovementSpeedMultiplier;

        //Modify strong toggle
        if (this.CanSpawnStrongDonald)
            this.strong = ! this.strong;
    }
       
    public virtual void SpawnDonalds() {
        // The integer Random.Range excludes its upper bound, hence the +1. The defaults 4 and 6
        // give 4, 5 or 6 targets per batch.
        int numDonalds = Random.Range(this.donaldSpawnData.MinDonalds, this.donaldSpawnData.MaxDonalds + 1);
        for (int i=0; i<numDonalds; i++)
            this.SpawnDonald();        
    }

    public virtual void SpawnPowerUp() {
        PowerUp powerUp = this.PowerUpManager.SpawnPowerUp();
        // The integer range 1 to 3 gives 1, 2 or 3 with equal chance, so each power-up type is
        // equally likely.
        switch (Random.Range(1, 4)) {
            case 1:
                powerUp.Type = PowerUpTypes.TomatoGun;
            break;

            case 2:
                powerUp.Type = PowerUpTypes.CakeGun;
            break;

            case 3:
                powerUp.Type = PowerUpTypes.SlowTime;
            break;
        }
        powerUp.Reset(Random.Range(this.powerUpSpawner.MinSpeed, this.powerUpSpawner.MaxSpeed));
    }

    public override void Update() {
        if (this.EnableSpawn) {
            this.donaldSpawnTime -= Time.deltaTime;
            this.incrementTime -= Time.deltaTime;
            this.elapsedTime += Time.deltaTime;

            if (this.donaldSpawnTime < 0) {
                this.SpawnDonalds();
                this.ResetSpawnTime();
            }

            // Every IncrementTime seconds, both multipliers rise by their increments. With the
            // defaults, speed goes 1.0, 1.2, 1.4 and so on, reaching its 2.0 cap after five steps.
            // A new SpawnTimeMultiplier only takes effect at the next ResetSpawnTime.
            if (this.incrementTime < 0) {
                this.SpeedMultiplier = Mathf.Clamp(this.SpeedMultiplier + this.incrementalData.SpeedMultiplierIncrement, 0.0f, this.incrementalData.MaxSpeedMultiplier);
                this.SpawnTimeMultiplier = Mathf.Clamp(this.SpawnTimeMultiplier + this.incrementalData.SpawnTimeIncrement, 0.0f, this.incrementalData.MaxSpawnTimeIncrement);
                this.ResetIncrementTime();
            }

            // spawnScoreDelay is lowered in OnDonaldDie. With SpawnScoreDelay 1, a power-up
            // appears on the frame after each kill made while none is equipped.
            if (this.spawnScoreDelay <= 0) {
                this.SpawnPowerUp();
                this.ResetScoreDelay();
            }
        }
    }

    public override void OnDonaldHit(Donald donald, Projectile projectile) {
    }

    public override void OnDonaldDie(Donald donald, Projectile projectile) {
        this.Score++;
        this.UIManager.UpdateScore(this.Score);
        // Kills made while a power-up is equipped do not count toward the next power-up.
        if (! this.PowerUpManager.Equipped)
            this.spawnScoreDelay--;
    }

    public override void OnDonaldBaseReached(Donald donald) {
        this.Finish();
    }

    public override void Finish () {
        // base.Finish raises OnFinish first, so GameController disables shooting and collisions
        // before the score is saved.
        base.Finish();
        this.EnableSpawn = false;

        // Scores.Data.score holds the best score. It is saved even when unchanged, and the
        // leaderboard receives the best score rather than this run's score.
        if (this.Score > Scores.Data.score)
            Scores.Data.score = this.Score;
        Scores.Save();

        if (PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportScore(Scores.Data.score, "LEADERBOARD_ID_CLASSIC", (bool success) => {
                Debug.Log("Posted score status: " + success);
            });
        }
        if (Scores.Data.score > 200 && PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CLASSIC", 100.0f, (bool success) => {});
        }

        this.UIManager.ShowClassicGameOverPanel(this.Score, Scores.Data.score);
    }
}
