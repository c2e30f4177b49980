// Stand-in for the Unity engine's camera and physics: rays from the camera along +z, box colliders,
// and rigid bodies that fall until they land on another collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
                return cam == null ? null : cam.GetComponent<Camera>();
            }
        }

        /// <summary>A screen point is an offset from the camera; the camera looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        internal Vector3 velocity;

        /// <summary>A force over one physics step on a body of mass 1.</summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }

        internal void Step()
        {
            BoxCollider box = GetComponent<BoxCollider>();
            if (isKinematic || box == null) return;
            // A body that is falling or at rest on a collider is stopped outright, sideways speed
            // included, where Unity would let it slide.
            if (velocity.y <= 0 && Physics.Under(box, box.min.y, box.min.y) != null) { velocity = Vector3.zero; return; }
            // Gravity always pulls at 9.81 here, whereas Unity reads Physics.gravity and skips it
            // when useGravity is off.
            velocity.y -= 9.81f * Time.deltaTime;
            Vector3 move = velocity * Time.deltaTime;
            BoxCollider floor = Physics.Under(box, box.min.y + move.y, box.min.y);
            if (floor == null) { transform.position = transform.position + move; return; }
            transform.position = transform.position + new Vector3(move.x, floor.max.y - box.min.y, move.z);
            velocity = Vector3.zero;
            // Only the falling body gets OnCollisionEnter, whereas Unity also sends it to the
            // object it lands on.
            World.Send(gameObject, "OnCollisionEnter", new Collision { gameObject = floor.gameObject }, false);
        }
    }

    public static class Physics
    {
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            // Passing false does nothing here, unlike Unity, which turns collisions between the
            // two layers back on.
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
        }

        static IEnumerable<BoxCollider> Colliders()
        {
            foreach (GameObject g in World.objects)
                foreach (Component c in g.components)
                    if (c is BoxCollider box && box.enabled && g.activeInHierarchy) yield return box;
        }

        /// <summary>The nearest enabled collider under the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider c in Colliders())
            {
                Vector3 min = c.min, max = c.max;
                if (ray.origin.x < min.x || ray.origin.x > max.x || ray.origin.y < min.y || ray.origin.y > max.y || max.z < ray.origin.z) continue;
                float z = Math.Max(min.z, ray.origin.z);
                if (z >= nearest) continue;
                nearest = z;
                hit = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, z), collider = c };
            }
            return hit.collider != null;
        }

        /// <summary>A collider whose top lies between two heights of the body's bottom, under it.</summary>
        internal static BoxCollider Under(BoxCollider body, float low, float high)
        {
            Vector3 bmin = body.min, bmax = body.max;
            return Colliders().FirstOrDefault(c => c != body
                && !ignored.Contains((body.gameObject.layer, c.gameObject.layer))
                && c.max.y >= low - 1e-4f && c.max.y <= high + 1e-4f
                && c.min.x < bmax.x && c.max.x > bmin.x && c.min.z < bmax.z && c.max.z > bmin.z);
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Host.Objects.SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
                if (!body.destroyed) body.Step();
        }
    }
}
