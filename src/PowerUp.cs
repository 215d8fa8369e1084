/*
 * A falling pickup that is reused from a pool. Reset chooses a movement strategy and a skeleton
 * animation, and FixedUpdate drives that strategy. A touch on its collider equips the power-up
 * through PowerUpManager, while leaving the screen area simply returns it to the pool. Type must
 * be assigned before Reset so that the matching animation is chosen.
 */
using UnityEngine;
using Spine.Unity;

public class PowerUp : VerticalMovement {
	public enum MovementTypes { Linear, Bounce }
	public Movement Movement { get; private set; }
	public PowerUpTypes Type;

	public PowerUpManager powerUpManager;

	private SkeletonAnimation skeletonAnimation;

	private LinearMovement linearMovement;
	private BounceMovement bounceMovement;

	/// <summary>
	/// Both strategies are built once per instance and kept across pool reuses; Reset only switches
	/// which one is active.
	/// </summary>
	public PowerUp () {
		linearMovement = new LinearMovement (this);
		bounceMovement = new BounceMovement (this, 45f, 65f);
	}

	private bool isOffscreen {
		get {
			return transform.localPosition.x < -240f
				|| transform.localPosition.x > 240f
				|| transform.localPosition.y > 500f
				|| transform.localPosition.y < -427f;
		}
	}

	void Awake () {
		base.Awake ();

		collider = GetComponent<CircleCollider2D> ();
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
	}

	public void Reset (float speed) {
		switch (UnityEngine.Random.Range (1, 3)) {
		case 1:
			Reset (speed, MovementTypes.Linear);
			break;
		case 2:
			Reset (speed, MovementTypes.Bounce);
			break;
		}
	}
	
	/// <summary>
	/// This must run before FixedUpdate, which dereferences Movement, and Movement is only set
	/// here. A Type outside the three listed cases leaves the previous animation in place.
	/// </summary>
	public void Reset (float speed, MovementTypes movementType) {
		Speed = speed;

		switch (movementType) {
		case MovementTypes.Linear:
			Movement = linearMovement;
			break;
		case MovementTypes.Bounce:
			Movement = bounceMovement;
			break;
		}

		switch (Type) {
		case PowerUpTypes.TomatoGun:
			skeletonAnimation.AnimationName = "tomato";
			break;
		case PowerUpTypes.CakeGun:
			skeletonAnimation.AnimationName = "cake";
			break;
		case PowerUpTypes.SlowTime:
			skeletonAnimation.AnimationName = "clock";
			break;
		}
			
		Movement.Reset ();
	}

	void FixedUpdate () {
		Movement.FixedUpdate ();

		// A touch wins over the off-screen test in the same step, so a power-up tapped at the edge
		// is still equipped.
		if (TouchUtilities.TouchingCollider (collider)) {
			Activate ();
		} else if (isOffscreen) {
			Destroy ();
		}
	}

	new void OnTriggerEnter2D (Collider2D collider)
	{
		base.OnTriggerEnter2D (collider);
		// Do nothing, power ups sometimes hit the floor.
	}

	public void Activate () {
		powerUpManager.Equip (Type);
		Destroy ();
	}

	void Destroy () {
		powerUpManager.Destroy (this);
	}
}
