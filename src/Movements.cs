/*
 * Supplies steering strategies for a VerticalMovement. On every physics step each Movement sets
 * its owner's Angle and then asks the owner to ComputeVelocity. Reset is called when the owner is
 * reused. LinearMovement always uses 270, while BounceMovement offsets the angle by a random
 * aperture to one side and swaps sides whenever its owner's trigger touches a Wall.
 */
using UnityEngine;

public abstract class Movement {
	protected VerticalMovement verticalMovement;

	public abstract void Reset ();
	public abstract void FixedUpdate ();

	public Movement(VerticalMovement verticalMovement) {
		this.verticalMovement = verticalMovement;
	}
}

public class LinearMovement : Movement {
	public LinearMovement (VerticalMovement verticalMovement) : base(verticalMovement) {
	}

	public override void Reset () {
		// Nothing to do.
	}

	public override void FixedUpdate () {
		verticalMovement.Angle = 270f;
		verticalMovement.ComputeVelocity ();
	}
}

public class BounceMovement : Movement {
	public float MinAperture { get; private set; }
	public float MaxAperture { get; private set; }

	private bool movingLeft;
	private float aperture;

	public BounceMovement (VerticalMovement verticalMovement, float minAperture, float maxAperture) : base(verticalMovement) {
		MinAperture = minAperture;
		MaxAperture = maxAperture;

		verticalMovement.OnTrigger2DEnter += verticalMovement_OnTrigger2DEnter;
	}

	public override void Reset ()
	{
		// The integer Range excludes its upper bound, so this draws 1 or 2 and picks each side
		// with equal odds.
		switch (UnityEngine.Random.Range (1, 3)) {
		case 1:
			movingLeft = true;
			break;
		case 2:
			movingLeft = false;
			break;
		}

		aperture = UnityEngine.Random.Range (MinAperture, MaxAperture);
	}

	public override void FixedUpdate () {
		if (movingLeft) {
			// With an aperture of 50, this gives 220 when moving left and 320 when moving right.
			verticalMovement.Angle = 270f - aperture;
		} else {
			verticalMovement.Angle = 270f + aperture;
		}

		verticalMovement.ComputeVelocity ();
	}

	void verticalMovement_OnTrigger2DEnter (Collider2D collider)
	{
		// The handler is subscribed in the constructor, so every trigger entry of the owner
		// arrives here, but only Wall-tagged colliders flip the side, mirroring the angle around
		// 270.
		if (collider.gameObject.tag == "Wall") {
			movingLeft = !movingLeft;
		}
	}
}
