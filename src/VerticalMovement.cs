using System;
using UnityEngine;

/// <summary>
/// Base of everything that moves down the screen: the velocity follows Angle (degrees), Speed and
/// TimeScale, and trigger contacts are raised for the movements that steer it.
/// </summary>
public class VerticalMovement : MonoBehaviour {
    public float Speed;
    public float Angle;
    public float TimeScale = 1;

    public event Action<Collider2D> OnTrigger2DEnter;

    protected Rigidbody2D rigidBody;
    protected Collider2D collider;

    protected void Awake() {
        this.rigidBody = GetComponent<Rigidbody2D>();
    }

    public void ComputeVelocity() {
        float radians = this.Angle * Mathf.Deg2Rad;
        this.rigidBody.velocity = new Vector2(Mathf.Cos(radians), Mathf.Sin(radians)) * (this.Speed * this.TimeScale);
    }

    protected void OnTriggerEnter2D(Collider2D collider) {
        if (this.OnTrigger2DEnter != null)
            this.OnTrigger2DEnter(collider);
    }
}
