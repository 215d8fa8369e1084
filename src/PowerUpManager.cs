/*
 * Owns the single active power-up and the pool of pickups. SpawnPowerUp places a pooled PowerUp
 * under the container at a random horizontal offset. A collected PowerUp calls Equip, which
 * ignores the call while another power-up is active; otherwise it takes the duration from
 * TimeData, shows the UI and switches the cannon weapon or the donald time scale. Update counts
 * the time down, feeds the UI bar and calls Unequip when the time runs out.
 */
using UnityEngine;
using System;

public class PowerUpManager : MonoBehaviour {
	public PowerUpTypes Current { get; private set; }
	public bool Equipped { get { return Current != PowerUpTypes.None; } }

	public Cannon cannon;
	public UIManager uiManager;
	public Lean.LeanPool powerUpsPool;
	public AudioSource soundPowerUpActivated;

	[Serializable]
	public class TimeData {
		public float TomatoGunDuration;
		public float CakeGunDuration;
		public float SlowTimeDuration;
		public float SlowTimeScale;

		/// <summary>
		/// Types without a duration here, such as None, yield 0. That makes Update unequip on the
		/// next frame, since 0 minus deltaTime is not above zero.
		/// </summary>
		internal float GetDuration (PowerUpTypes powerUp)
		{
			switch (powerUp) {
			case PowerUpTypes.TomatoGun:
				return TomatoGunDuration;
			case PowerUpTypes.CakeGun:
				return CakeGunDuration;
			case PowerUpTypes.SlowTime:
				return SlowTimeDuration;
			}

			return 0.0f;
		}
	}

	public float maxSpawnOffsetX;
	public GameObject container;
	public GameObject spawnMarker;

	public TimeData timeData = new TimeData ();

	private DonaldManager donaldManager;
	private float _remainingTime;
	private float _totalTime;

	void Awake () {
		// Get the reference to the donald manager, since this resides in the same gameobject.
		this.donaldManager = GetComponent<DonaldManager> ();

		// Should be none since this is a new game.
		this.Current = PowerUpTypes.None;

		// Return the scene's template power-up to the pool.
		this.powerUpsPool.FastDespawn (GameObject.Find ("PowerUp"));
	}

	public PowerUp SpawnPowerUp () {
		int direction;
		// Draws 1 or 2 for the sign. With maxSpawnOffsetX at 100, a roll of 40 and sign -1, the
		// offset is -40.
		if (UnityEngine.Random.Range (1, 3) == 1) {
			direction = -1;
		} else {
			direction = 1;
		}

		return this.SpawnPowerUp (UnityEngine.Random.Range (0.0f, this.maxSpawnOffsetX) * direction);
	}

	public PowerUp SpawnPowerUp (float offsetX) {
		return this.SpawnPowerUp (offsetX, 64.0f);
	}

	public PowerUp SpawnPowerUp (float offsetX, float scale) {
		PowerUp powerUp = this.powerUpsPool.FastSpawn (this.spawnMarker.transform.position).GetComponent<PowerUp> ();
		// Setting parent keeps the marker's world position, so only local x is replaced by the
		// offset, while local y and z still come from the marker.
		powerUp.transform.parent = this.container.transform;
		powerUp.transform.localPosition = new Vector3 (offsetX, powerUp.transform.localPosition.y, powerUp.transform.localPosition.z);
		powerUp.transform.localScale = new Vector3 (scale, scale, scale);
		return powerUp;
	}

	public void Equip (PowerUpTypes powerUp) {
		// Consider only one power up at a time.
		if (!Equipped) {
			Current = powerUp;
			_totalTime = timeData.GetDuration (powerUp);
			_remainingTime = _totalTime;

			// Updates UI.
			uiManager.EnablePowerUpUIElements ();
			uiManager.SetPowerUpIcon (powerUp);

			// Specific power ups.
			switch (powerUp) {
			case PowerUpTypes.TomatoGun:
				cannon.EquipedWeapon = ProjectileTypes.Tomatoe;
				break;
			case PowerUpTypes.CakeGun:
				cannon.EquipedWeapon = ProjectileTypes.Cake;
				break;
			case PowerUpTypes.SlowTime:
				// Move donalds slowly.
				donaldManager.MovementTimeScale = timeData.SlowTimeScale;
				break;
			}

			this.soundPowerUpActivated.Play ();
		}
	}

	public void Unequip () {
		if (Equipped) {
			// Stop counter.
			_remainingTime = 0.0f;

			// Updates UI.
			uiManager.DisablePowerUpUIElements ();

			// Specific power ups.
			cannon.EquipedWeapon = ProjectileTypes.Boot;
			// Only SlowTime changed the time scale, so only it restores 1, whereas the weapon goes
			// back to Boot for every type.
			if (Current == PowerUpTypes.SlowTime) {
				// Resume normal time.
				donaldManager.MovementTimeScale = 1.0f;
			}

			// Mark as none.
			Current = PowerUpTypes.None;
		}
	}

	void Update () {
		if (Equipped) {
			_remainingTime -= Time.deltaTime;

			if (_remainingTime > 0.0f) {
				// This is the fraction left for the bar: 2.5 of 10 seconds gives 0.25.
				uiManager.UpdatePowerUpBar (_remainingTime / _totalTime);
			} else {
				Unequip ();
			}
		}
	}

	public void Destroy (PowerUp powerUp) {
		this.powerUpsPool.FastDespawn (powerUp.gameObject);
	}
}
