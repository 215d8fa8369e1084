/*
 * A pooled projectile that spins 20 degrees around z on each physics step and returns itself to
 * its pool once it leaves a 480 by 854 local area centred on the origin.
 */
using UnityEngine;
using System;

public class Projectile : VerticalMovement {
	public Lean.LeanPool pool;
	public Cannon cannon;
	public ProjectileTypes Type;
	public int damage;
	public float TravelSpeed;

	private bool isOffscreen {
		get {
			return transform.localPosition.x < -240f
				|| transform.localPosition.x > 240f
				|| transform.localPosition.y > 427f
				|| transform.localPosition.y < -427f;
		}
	}

	void FixedUpdate () {
		transform.rotation = Quaternion.Euler (0, 0, transform.rotation.eulerAngles.z + 20f);

		if (isOffscreen) {
			Destroy ();
		}
	}

	public void Destroy () {
		pool.FastDespawn (gameObject);
	}
} 
