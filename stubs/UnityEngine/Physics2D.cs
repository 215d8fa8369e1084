// Stand-in for the Unity engine (UnityEngine): 2D bodies that move with their velocity, circle and box
// trigger colliders, and the OnTriggerEnter2D message when two of them begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    // A collider is the set of points within Radius of an axis-aligned box of half size Half.
    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 Half { get; }
        internal abstract float Radius { get; }

        internal float Gap(Vector2 center, Vector2 half, float radius)
        {
            Vector2 own = transform.position;
            float dx = Math.Max(0, Math.Abs(center.x - own.x) - Half.x - half.x);
            float dy = Math.Max(0, Math.Abs(center.y - own.y) - Half.y - half.y);
            return (float)Math.Sqrt(dx * dx + dy * dy) - Radius - radius;
        }

        public bool OverlapPoint(Vector2 point) { return Gap(point, Vector2.zero, 0) <= 0; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Half { get { return Vector2.zero; } }
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2); } }
        internal override float Radius { get { return 0; } }
    }

    internal static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.fixedDeltaTime);

            Collider2D[] colliders = Active<Collider2D>().Where(c => c.enabled).ToArray();
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && a.Gap(b.transform.position, b.Half, b.Radius) <= 0)
                        now.Add((a, b));
                }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = new HashSet<(Collider2D, Collider2D)>(now);
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !before.Contains(p)))
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D target, Collider2D other)
        {
            if (target.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
                foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    MonoBehaviour.Send(b, "OnTriggerEnter2D", other);
        }

        static IEnumerable<T> Active<T>()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }
}
