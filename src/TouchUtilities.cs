using UnityEngine;

/// <summary>
/// Touch state read from the input, where the mouse stands for the finger.
/// </summary>
public static class TouchUtilities {
    public static bool Touching { get { return Input.GetMouseButton(0); } }
    public static bool OnTap { get { return Input.GetMouseButtonDown(0); } }
    public static Vector3 TouchPosition { get { return Input.mousePosition; } }

    public static bool TouchingCollider(Collider2D collider) {
        return TouchingCollider(collider, Camera.main);
    }

    public static bool TouchingCollider(Collider2D collider, Camera camera) {
        return Touching && collider.OverlapPoint(camera.ScreenToWorldPoint(TouchPosition));
    }
}
