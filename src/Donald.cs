/*
 * A pooled enemy that hands each physics step to one of two movement objects. Both are built once
 * in the constructor, and one is chosen on every Reset. A projectile collision subtracts damage
 * from Lives, tints the skeleton toward red and reports the hit or death to the DonaldManager,
 * while touching the base reports a base reach. On death it plays the idle animation once and
 * returns to its pool when the animation raises the destroyed event.
 */
using Spine.Unity;
using UnityEngine;

public class Donald : VerticalMovement {
    private const string RunAnimation = "run";
    private const string IdleAnimation = "idle";
    private const string DestroyedEvent = "destroyed";

    public bool Dead { get; private set; }
    public int Lives { get; private set; }
    public int InitialLives { get; private set; }
    public Movement Movement { get; private set; }

    public Lean.LeanPool pool;
    public DonaldTypes type;
    public DonaldManager donaldManager;

    private SkeletonAnimation skeletonAnimation;
    private LinearMovement linearMovement;
    private BounceMovement bounceMovement;

    public Donald() {
        this.linearMovement = new LinearMovement(this);
        // Both movement objects live as long as the instance and are reused each time it leaves
        // the pool. Reset only selects one and resets it.
        this.bounceMovement = new BounceMovement(this, 45, 70);
    }

    private void Awake() {
        base.Awake();
        this.skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    public void Reset(int lives, float speed) {
        // The integer range 1 to 2 splits evenly between linear and bounce movement.
        switch (Random.Range(1, 3)) {
            case 1:
            this.Reset(lives, speed, MovementTypes.Linear);
            break;

            case 2:
            this.Reset(lives, speed, MovementTypes.Bounce);
            break;
        }
    }

    public void Reset(int lives, float speed, MovementTypes movementType) {
        this.Dead = false;
        this.Speed = speed;
        this.InitialLives = lives;
        this.Lives = this.InitialLives;
        this.skeletonAnimation.AnimationName = RunAnimation;
        this.skeletonAnimation.loop = true;
        // An instance reused from the pool still has the non-looping idle animation set by Die, so
        // the looping run animation is restarted here.
        this.skeletonAnimation.Reset();

        switch (movementType) {
            case MovementTypes.Linear:
            this.Movement = this.linearMovement;
            break;

            case MovementTypes.Bounce:
            this.Movement = this.bounceMovement;
            break;
        }

        this.Movement.Reset();
    }

    void FixedUpdate() {
        if (this.Dead) 
            this.rigidBody.velocity = Vector2.zero;
        else {
            // The time scale is read on every physics step, so changes to
            // DonaldManager.MovementTimeScale reach live targets at once.
            this.TimeScale = this.donaldManager.MovementTimeScale;
            this.Movement.FixedUpdate();
        }
    }

    protected void OnTriggerEnter2D(Collider2D collider) {
        if (this.donaldManager.EnableCollisions) {
            base.OnTriggerEnter2D(collider);

            if (this.Dead == false) {
                if (collider.gameObject.tag == "Projectile") {
                    Projectile projectile = collider.gameObject.GetComponent<Projectile>();
                    // Damage is applied before the hit callback, so DonaldManager.OnHit sees the
                    // reduced Lives and picks the face sound when it reaches 0 or below.
                    this.Lives -= projectile.damage;
                    // Cake projectiles stay alive after a hit.
                    if (projectile.Type != ProjectileTypes.Cake)
                        projectile.Destroy();
                    this.donaldManager.OnHit(this, projectile);

                    if (this.Lives <= 0) {
                        this.Die();
                        this.donaldManager.OnDie(this, projectile);
                    } else if (this.InitialLives > 1) {
                        // The tint fades toward red as lives drop. With 3 initial lives and 1
                        // left, factor = 1/3 × 1 ≈ 0.33, giving the color (1, 0.33, 0.33).
                        float factor = 1.0f / this.InitialLives * this.Lives;
                        this.skeletonAnimation.Skeleton.SetColor(new Color(1, factor, factor, 1));
                    }
                } else if (collider.gameObject.tag == "Base")
                    this.donaldManager.OnBaseReached(this);
            }
        }
    }

    private void Die() {
        this.skeletonAnimation.AnimationName = IdleAnimation;
        this.skeletonAnimation.loop = false;
        this.skeletonAnimation.Reset();
        // The handler despawns the object into its pool once the death animation raises the
        // destroyed event. Dead stops movement in FixedUpdate meanwhile.
        this.skeletonAnimation.state.Event += state_Event;
        this.Dead = true;
    }

    /// <summary>
    /// Listener method for DestroyedEvent
    /// </summary>
    void state_Event(Spine.AnimationState state, int trackIndex, Spine.Event e) {
        if (e.Data.Name == DestroyedEvent)
            this.pool.FastDespawn(this.gameObject);
    }

    public enum DonaldTypes {
        Weak, Strong, Boss
    }

    public enum MovementTypes
    {
        Linear, Bounce
    }

}
