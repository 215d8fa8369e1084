/*
 * Runs a wave-based game. Start opens wave 1, and each wave spawns only after the UI calls
 * EnableWave back. Ordinary waves release donalds in timed batches up to donaldsCapacity and
 * advance, with harder settings, once that many are killed. The last wave spawns one boss plus a
 * stream of linear donalds, and it ends in victory when the boss dies, while any donald reaching
 * the base also calls Finish. Kills made while no power-up is equipped count down spawnScoreDelay,
 * and reaching zero spawns a random power-up.
 */
using UnityEngine;
using GooglePlayGames;
using System;

[Serializable]
public class StoryMode : GameMode {

	#region Public definitions
	
	[Serializable]
	public class WaveData {
		public int totalWaves;
		public int donaldsPerWave;
		public int strongMininumRequiredWave;
	}

	[Serializable] 
	public class DonaldSpawner {
		public float MinSpawnTime = 1.0f;
		public float MaxSpawnTime = 2.0f;
		public float MinFinalWaveSpawnTime = 1.0f;
		public float MaxFinalWaveSpawnTime = 1.0f;
		public int MinDonalds = 4;
		public int MaxDonalds = 6;
		public float MinSpeed = 1.0f;
		public float MaxSpeed = 2.0f;
		public float MinFinalWaveSpeed = 1.0f;
		public float MaxFinalWaveSpeed = 1.0f;
		public float BossSpeed = 1.0f;
		public float FinalWaveSpawnOffset = 1.0f;
	}

	[Serializable] 
	public class IncrementalData {
		public float SpeedMultiplierIncrement = 0.2f;
		public float MaxSpeedMultiplier = 2.0f;
		public float SpawnTimeIncrement = 0.2f;
		public float MaxSpawnTimeIncrement = 2.0f;
		public int DonaldCapacityIncrement = 1;
		public int MaxDonaldCapacityIncrement = 1;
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
		public int BossLives = 10;
	}

	[Serializable]
	public class PowerUpSpawner {
		public int SpawnScoreDelay = 1;
		public float MinSpeed = 1.0f;
		public float MaxSpeed = 2.0f;
	}

	public int Score { get; set; }
	public float SpeedMultiplier { get; set; }
	public float SpawnTimeMultiplier { get; set; }
	protected virtual bool CanSpawnStrongDonald { get { return currentWave >= waveData.strongMininumRequiredWave; } }

	public WaveData waveData = new WaveData ();
	public DonaldSpawner donaldSpawnData = new DonaldSpawner ();
	public IncrementalData incrementalData = new IncrementalData ();
	public SpeedData speedData = new SpeedData ();
	public LivesData livesData = new LivesData ();
	public PowerUpSpawner powerUpSpawner = new PowerUpSpawner ();

	#endregion


	#region Private definitions

	private const string StillAliveAchievementId = "YOUR_ACHIEVEMENT_ID";

	private bool waveActive; 
	private int currentWave;
	private int donaldsCapacity;
	private int spawnedDonalds;
	private int killedDonalds;
	private float donaldSpawnTime;
	private int spawnScoreDelay;
	/// <summary>
	/// currentWave starts at 0 and becomes 1 in the first StartNewWave, so with totalWaves set to 1
	/// the first wave is already the boss wave.
	/// </summary>
	private bool OnFinalWave { get { return currentWave >= waveData.totalWaves; } }
	private bool spawnedBoss;
	private bool strong;
	private bool victorious;

	#endregion


	#region MonoBehaviour and main public methods

	public override void Start ()
	{
		base.Start ();

		SpeedMultiplier = 1;
		SpawnTimeMultiplier = 1;

		donaldsCapacity = waveData.donaldsPerWave;
		ResetScoreDelay ();

		waveActive = false;
		spawnedBoss = false;
		strong = false;
		victorious = false;

		StartNewWave (false);
	}

	private void StartNewWave (bool increment) {
		waveActive = false;

		currentWave++;
		// Zero makes the first Update of the active wave spawn a batch at once, because the timer
		// goes negative immediately.
		donaldSpawnTime = 0;

		spawnedDonalds = 0;
		killedDonalds = 0;

		if (increment) {
			// Each wave adds the increment under a cap: a SpeedMultiplier of 1.8 plus 0.2 reaches
			// the default cap of 2.0 and stays there.
			SpeedMultiplier = Mathf.Clamp (SpeedMultiplier + incrementalData.SpeedMultiplierIncrement, 0, 
				incrementalData.MaxSpeedMultiplier);
			SpawnTimeMultiplier = Mathf.Clamp (SpawnTimeMultiplier + incrementalData.SpawnTimeIncrement, 0, 
				incrementalData.MaxSpawnTimeIncrement);

			// Capacity grows from donaldsPerWave but never past donaldsPerWave plus
			// MaxDonaldCapacityIncrement; with 10, increment 1 and max 1, it stays at 11 from wave
			// 2 on.
			donaldsCapacity = Mathf.Clamp (donaldsCapacity + incrementalData.DonaldCapacityIncrement, 0, 
				waveData.donaldsPerWave + incrementalData.MaxDonaldCapacityIncrement);
		}

		// waveActive stays false until UIManager invokes EnableWave, so Update spawns nothing in
		// the meantime.
		UIManager.UpdateWave (currentWave, waveData.totalWaves, EnableWave);
	}

	private void EnableWave () {
		waveActive = true;
	}

	protected virtual void ResetSpawnTime() {
		if (!OnFinalWave) {
			// Dividing by both multipliers shortens the interval as waves speed up and stretches
			// it under slow time. A roll of 1.5 with SpawnTimeMultiplier 1.2 and time scale 0.5
			// gives 2.5 seconds. The final wave ignores the wave multiplier.
			donaldSpawnTime = UnityEngine.Random.Range (donaldSpawnData.MinSpawnTime, donaldSpawnData.MaxSpawnTime) *
				(1.0f / SpawnTimeMultiplier) * (1.0f / DonaldManager.MovementTimeScale);
		} else {
			donaldSpawnTime = UnityEngine.Random.Range (donaldSpawnData.MinFinalWaveSpawnTime, donaldSpawnData.MaxFinalWaveSpawnTime) *
				(1.0f / DonaldManager.MovementTimeScale);
		}
	}

	protected virtual void ResetScoreDelay () {
		this.spawnScoreDelay = powerUpSpawner.SpawnScoreDelay;
	}

	public virtual void SpawnDonald () {
		Donald donald;

		if (!OnFinalWave) {
			if (strong) {
				donald = DonaldManager.SpawnDonald (Donald.DonaldTypes.Strong);
				donald.Reset (livesData.StrongDonaldLives, 
					UnityEngine.Random.Range (donaldSpawnData.MinSpeed, donaldSpawnData.MaxSpeed) * SpeedMultiplier * speedData.StrongDonaldSpeedMultiplier);
			} else {
				donald = DonaldManager.SpawnDonald (Donald.DonaldTypes.Weak);
				donald.Reset (livesData.WeakDonaldLives, 
					UnityEngine.Random.Range (donaldSpawnData.MinSpeed, donaldSpawnData.MaxSpeed) * SpeedMultiplier * speedData.WeakDonaldSpeedMultiplier);
			}

			spawnedDonalds += 1;
		} else {
			// On the final wave spawnedDonalds is not advanced, so each batch is capped only by
			// the full capacity and spawning never stops. These donalds enter at one of two fixed
			// offsets, move linearly and ignore SpeedMultiplier.
			int direction;

			if (UnityEngine.Random.Range (1, 3) == 1) {
				direction = -1;
			} else {
				direction = 1;
			}

			if (strong) {
				donald = DonaldManager.SpawnDonald (Donald.DonaldTypes.Strong, 
					direction * donaldSpawnData.FinalWaveSpawnOffset);
				donald.Reset (livesData.StrongDonaldLives, 
					UnityEngine.Random.Range (donaldSpawnData.MinFinalWaveSpeed, donaldSpawnData.MaxFinalWaveSpeed) * speedData.StrongDonaldSpeedMultiplier, Donald.MovementTypes.Linear);
			} else {
				donald = DonaldManager.SpawnDonald (Donald.DonaldTypes.Weak, 
					direction * donaldSpawnData.FinalWaveSpawnOffset);
				donald.Reset (livesData.WeakDonaldLives, 
					UnityEngine.Random.Range (donaldSpawnData.MinFinalWaveSpeed, donaldSpawnData.MaxFinalWaveSpeed) * speedData.WeakDonaldSpeedMultiplier, Donald.MovementTypes.Linear);
			}
		}

		// From the strong-minimum wave on, spawns alternate between weak and strong, and the
		// toggle state carries over between waves.
		if (CanSpawnStrongDonald) {
			strong = !strong;
		}

		// The movement-type multiplier is applied after Reset has chosen the movement, on top of
		// the speed already set.
		if (donald.Movement as LinearMovement != null) {
			donald.Speed *= speedData.LinearMovementSpeedMultiplier;
		} else if (donald.Movement as BounceMovement != null) {
			donald.Speed *= speedData.BounceMovementSpeedMultiplier;
		}
	}

	public virtual void SpawnBoss () {
		Donald boss = DonaldManager.SpawnDonald (Donald.DonaldTypes.Boss, 0, 200f);
		boss.Reset (livesData.BossLives, donaldSpawnData.BossSpeed, Donald.MovementTypes.Linear);

		spawnedBoss = true;
	}

	public virtual void SpawnDonalds () {
		// The integer upper bound is exclusive, hence the +1, so the defaults give 4 to 6. The
		// remaining capacity then caps the count: capacity 10 with 8 spawned and a roll of 5
		// spawns 2.
		int count = UnityEngine.Random.Range (donaldSpawnData.MinDonalds, donaldSpawnData.MaxDonalds + 1);
		count = Mathf.Min (count, donaldsCapacity - spawnedDonalds);

		for (int i = 0; i < count; i++) {
			SpawnDonald ();
		}
	}
		
	public virtual void SpawnPowerUp () {
		PowerUp powerUp = PowerUpManager.SpawnPowerUp ();

		// Draws 1 to 3, giving each of the three types equal odds. Type is set before Reset so
		// that the animation matches.
		switch (UnityEngine.Random.Range (1, 4)) {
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

		powerUp.Reset (UnityEngine.Random.Range (powerUpSpawner.MinSpeed, powerUpSpawner.MaxSpeed));
	}
		
	public override void Update ()
	{
		if (waveActive) {
			if (!OnFinalWave) {
				if (spawnedDonalds < donaldsCapacity) {
					donaldSpawnTime -= Time.deltaTime;
					if (donaldSpawnTime < 0.0f) {
						SpawnDonalds ();
						ResetSpawnTime ();
					}
				}

				// Final-wave kills are never counted, so killing the boss is the only way forward
				// from there.
				if (killedDonalds >= donaldsCapacity) {
					StartNewWave (true);
				}
			} else {
				if (!spawnedBoss) {
					SpawnBoss ();
				}

				donaldSpawnTime -= Time.deltaTime;
				if (donaldSpawnTime < 0.0f) {
					SpawnDonalds ();
					ResetSpawnTime ();
				}
			}

			if (spawnScoreDelay <= 0) {
				SpawnPowerUp ();
				ResetScoreDelay ();
			}
		}
	}

	public override void OnDonaldHit (Donald donald, Projectile projectile)
	{
		// Not implemented for Story Mode.
	}

	public override void OnDonaldDie (Donald donald, Projectile projectile)
	{

		if (donald.type == Donald.DonaldTypes.Boss) {
			victorious = true;

			Finish ();
		} else if (!OnFinalWave) {
			killedDonalds++;
		}

		// Kills made during an active power-up do not advance toward the next one.
		if (!PowerUpManager.Equipped) {
			spawnScoreDelay--;	
		}
	}

	public override void OnDonaldBaseReached (Donald donald)
	{
		Finish ();
	}

	public override void Finish ()
	{
		base.Finish ();

		waveActive = false;

		if (currentWave > Scores.Data.storyHighestLevel) {
			Scores.Data.storyHighestLevel = currentWave;
		}
		Scores.Save ();
		UIManager.ShowStoryGameOverPanel (victorious);

		if (victorious) {
			GameController.soundWin.Play ();

			// Full progress is reported only when a Play Games user is signed in, and the result
			// callback ignores the outcome.
			if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
				PlayGamesPlatform.Instance.ReportProgress (StillAliveAchievementId, 100.0, 
					(bool success) => {
					});
			}	
		} else {
			GameController.soundLose.Play ();
		}
	}

	#endregion
} 
