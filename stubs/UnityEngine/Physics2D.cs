// Stand-in for the Unity engine's 2D physics: axis-aligned boxes, triggers and rays; no forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int count = 0;
            foreach (Collider2D other in Engine.Find<Collider2D>())
            {
                if (count < results.Length && other != this && !other.isTrigger && Overlaps(other))
                {
                    results[count++] = other;
                }
            }
            return count;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 position = other.transform.position;
            // Every collider is treated as a box the size of its transform's scale, whatever shape
            // it would have in Unity.
            return Mathf.Abs(position.x - transform.position.x) < Half(0) + other.Half(0)
                && Mathf.Abs(position.y - transform.position.y) < Half(1) + other.Half(1);
        }

        internal bool Contains(Vector3 point)
        {
            return Mathf.Abs(point.x - transform.position.x) < Half(0) && Mathf.Abs(point.y - transform.position.y) < Half(1);
        }

        // How far along the ray it enters this box, or float.MaxValue where it misses.
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float enter = 0;
            float exit = float.MaxValue;
            bool met = Clip(origin.x - transform.position.x, direction.x, Half(0), ref enter, ref exit)
                && Clip(origin.y - transform.position.y, direction.y, Half(1), ref enter, ref exit);
            return met && enter <= exit ? enter : float.MaxValue;
        }

        float Half(int axis)
        {
            return Mathf.Abs(0 == axis ? transform.localScale.x : transform.localScale.y) / 2;
        }

        static bool Clip(float offset, float direction, float half, ref float enter, ref float exit)
        {
            if (0 == direction)
            {
                return Mathf.Abs(offset) <= half;
            }
            float near = (-half - offset) / direction;
            float far = (half - offset) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return true;
        }
    }

    public struct ContactFilter2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const int IgnoreRaycastLayer = 2;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            direction = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y));
            RaycastHit2D hit = new RaycastHit2D();
            foreach (Collider2D collider in Engine.Find<Collider2D>())
            {
                float entry = collider.Entry(origin, direction);
                // Triggers and colliders that contain the origin are skipped here; by Unity's
                // defaults, raycasts report both.
                if (!collider.isTrigger && IgnoreRaycastLayer != collider.gameObject.layer && !collider.Contains(origin) && entry <= distance)
                {
                    distance = entry;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        internal static void SendTriggers()
        {
            List<Collider2D> colliders = Engine.Find<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    // Any overlapping pair that includes a trigger gets OnTriggerEnter2D here;
                    // Unity also requires a Rigidbody2D on one of the two, and it sends stay and
                    // exit messages, which this code never sends.
                    if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.Overlaps(pair.Item2) && now.Add(pair) && !touching.Contains(pair))
                    {
                        Enter(pair.Item1, pair.Item2);
                        Enter(pair.Item2, pair.Item1);
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider2D receiver, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, "OnTriggerEnter2D", other);
            }
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
    }
}
