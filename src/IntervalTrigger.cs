using System;

/// <summary>
/// Raises OnTrigger once every interval of the time it is updated with, while active. With
/// TriggerFromStart the first update after Start raises it at once.
/// </summary>
public class IntervalTrigger {
    public event Action OnTrigger;
    public bool TriggerFromStart { get; set; }
    public bool Active { get; private set; }

    private float interval;
    private float elapsed;

    public IntervalTrigger(float interval) {
        this.interval = interval;
    }

    public void Start() {
        this.Active = true;
        this.elapsed = this.TriggerFromStart ? this.interval : 0.0f;
    }

    public void Stop() {
        this.Active = false;
    }

    public void Update(float deltaTime) {
        if (!this.Active)
            return;
        this.elapsed += deltaTime;
        if (this.elapsed >= this.interval) {
            this.elapsed -= this.interval;
            if (this.OnTrigger != null)
                this.OnTrigger();
        }
    }
}
