/*
 * Base for game modes. Subclasses supply the per-frame update and target handlers, while this
 * class holds the references GameController sets before Start and raises OnStart and OnFinish.
 */
using System;

[Serializable]
public abstract class GameMode {
    public abstract void Update();

    public abstract void OnDonaldHit(Donald donald, Projectile projectile);
    public abstract void OnDonaldDie(Donald donald, Projectile projectile);
    public abstract void OnDonaldBaseReached(Donald donald);

    public event Action OnStart;
    public event Action OnFinish;
    
    public GameController GameController {get; set;}
    public DonaldManager DonaldManager {get; set;}
    public PowerUpManager PowerUpManager {get; set;}
    public UIManager UIManager {get; set;}
    public Cannon Cannon {get; set;}

    public virtual void Start() {
        if (this.OnStart != null)
            this.OnStart();
    }

    public virtual void Finish() {
        this.InvokeOnFinishEvent();
    }

    /// <summary>
    /// Lets subclass Finish methods that skip base.Finish still raise OnFinish. The null check
    /// covers a mode with no subscribers.
    /// </summary>
    protected void InvokeOnFinishEvent() {
        if (this.OnFinish != null)
            this.OnFinish();
    }

}
