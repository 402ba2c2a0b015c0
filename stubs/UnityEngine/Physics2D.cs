// A stand-in for the Unity engine's 2D physics: axis-aligned box colliders, rays and overlap casts,
// trigger messages and bodies that move by their velocity. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>The box follows the object's position and scale; its turn is not taken into account.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.WorldScale;
                // The box is centred on the object's position with no offset and a z size of 0.
                // Unity's BoxCollider2D also shifts the box by its offset property.
                return new Bounds(new Vector3(transform.position.x, transform.position.y, 0),
                    new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    /// <summary>A body of mass 1, with no gravity, moved by its velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;

        internal void Step(float deltaTime)
        {
            velocity += force * deltaTime;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * deltaTime);
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;

        public Transform transform => collider == null ? null : collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static List<Collider2D> Colliders()
        {
            var found = new List<Collider2D>();
            foreach (GameObject o in Host.objects)
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component part in o.components)
                {
                    if (part is Collider2D collider) found.Add(collider);
                }
            }
            return found;
        }

        static bool OnMask(Collider2D collider, int layerMask) => (layerMask & (1 << collider.gameObject.layer)) != 0;

        /// <summary>The nearest collider on the mask's layers within the distance; a ray that starts
        /// inside a collider hits it at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D collider in Colliders())
            {
                if (!OnMask(collider, layerMask)) continue;
                Bounds box = collider.bounds;
                float enter = 0, exit = float.PositiveInfinity;
                if (!Slab(origin.x, dir.x, box.min.x, box.max.x, ref enter, ref exit)
                    || !Slab(origin.y, dir.y, box.min.y, box.max.y, ref enter, ref exit)
                    || enter > distance || enter >= nearest.distance)
                {
                    continue;
                }
                nearest = new RaycastHit2D { point = origin + dir * enter, distance = enter, collider = collider };
            }
            return nearest.collider == null ? new RaycastHit2D() : nearest;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(dir) < 1e-7f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>A circle moved along the direction in steps; with distance 0 it tests overlap.</summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            for (float travelled = 0; ; travelled = Math.Min(distance, travelled + radius / 2))
            {
                Vector2 centre = origin + dir * travelled;
                foreach (Collider2D collider in Colliders())
                {
                    if (!OnMask(collider, layerMask)) continue;
                    Bounds box = collider.bounds;
                    var closest = new Vector2(Mathf.Clamp(centre.x, box.min.x, box.max.x), Mathf.Clamp(centre.y, box.min.y, box.max.y));
                    if ((closest - centre).magnitude <= radius)
                        return new RaycastHit2D { point = closest, distance = travelled, collider = collider };
                }
                if (travelled >= distance) return new RaycastHit2D();
            }
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
        }
    }
}
