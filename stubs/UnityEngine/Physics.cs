// Stand-in for Unity's physics: Rigidbody, Collider and BoxCollider (boxes around their object's
// position, rotation ignored), Collision, RaycastHit, LayerMask and the Physics queries. A moving
// body stops at the first collider on its path, and OnCollisionEnter goes to both sides in the
// frame two colliders first touch when at least one of them has a Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
            {
                velocity += force / mass;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        [SerializeField] internal Vector3 m_Size = new Vector3(1, 1, 1);

        internal Vector3 half => m_Size / 2;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get => m_Size; set => m_Size = value; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Transform transform;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

        /// <summary>The layer the level gave that name, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Engine.layers, layerName);
        }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float touch = 1e-3f;

        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            return Colliders().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(position, Clamp(position, c.transform.position, c.half)) <= radius).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 ray = direction.normalized;
            float nearest = maxDistance;
            // Every enabled collider is tested whatever its layer, unlike Unity, whose Raycast by
            // default skips objects on the Ignore Raycast layer.
            foreach (Collider c in Colliders())
            {
                // A collider that holds the origin is not hit, as in Unity.
                float t = Entry(origin, ray, c.transform.position, c.half);
                if (t >= 0 && t <= nearest)
                {
                    nearest = t;
                    hitInfo.transform = c.transform;
                    hitInfo.point = origin + ray * t;
                }
            }
            return hitInfo.transform != null;
        }

        internal static List<Collider> Colliders()
        {
            var found = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Collider collider && collider.enabled)
                        {
                            found.Add(collider);
                        }
                    }
                }
            }
            return found;
        }

        static Vector3 Clamp(Vector3 p, Vector3 center, Vector3 half)
        {
            return new Vector3(Math.Clamp(p.x, center.x - half.x, center.x + half.x),
                Math.Clamp(p.y, center.y - half.y, center.y + half.y),
                Math.Clamp(p.z, center.z - half.z, center.z + half.z));
        }

        /// <summary>
        /// Where along origin + t * path the point first enters the box: a negative t when it
        /// starts inside, NaN when it never does.
        /// </summary>
        static float Entry(Vector3 origin, Vector3 path, Vector3 center, Vector3 half)
        {
            float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { path.x, path.y, path.z };
            float[] c = { center.x, center.y, center.z }, h = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (Math.Abs(o[i] - c[i]) > h[i])
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave && leave >= 0 ? enter : float.NaN;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, h = a.half + b.half;
            return Math.Abs(d.x) <= h.x + touch && Math.Abs(d.y) <= h.y + touch && Math.Abs(d.z) <= h.z + touch;
        }

        internal static void Step(float deltaTime)
        {
            List<Collider> colliders = Colliders();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !go.activeInHierarchy)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += gravity * deltaTime;
                }
                Vector3 path = body.velocity * deltaTime;
                float travelled = 1;
                Collider own = go.GetComponent<Collider>();
                if (own != null && own.enabled)
                {
                    foreach (Collider other in colliders)
                    {
                        // The box, grown by the body's own, that the body's centre would enter on its path.
                        float t = other.gameObject == go ? float.NaN : Entry(go.transform.position, path, other.transform.position, other.half + own.half);
                        if (t > -touch && t < travelled)
                        {
                            travelled = Math.Max(t, 0);
                        }
                    }
                }
                go.transform.position += path * travelled;
                if (travelled < 1)
                {
                    // All axes of velocity are cleared on contact, so the body neither slides
                    // along nor bounces off the surface as it can in Unity.
                    body.velocity = Vector3.zero;
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A kinematic Rigidbody counts here too, unlike Unity, which sends collision
                    // messages only when at least one of the pair has a non-kinematic body.
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                // Each contact is one point at the centre of the shared box, where Unity reports
                // points on the touching surfaces.
                Vector3 point = Midpoint(a, b);
                Collide(a.gameObject, b.transform, point);
                Collide(b.gameObject, a.transform, point);
            }
        }

        /// <summary>The centre of the space two touching boxes share.</summary>
        static Vector3 Midpoint(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, ha = a.half, hb = b.half;
            return new Vector3((Math.Max(pa.x - ha.x, pb.x - hb.x) + Math.Min(pa.x + ha.x, pb.x + hb.x)) / 2,
                (Math.Max(pa.y - ha.y, pb.y - hb.y) + Math.Min(pa.y + ha.y, pb.y + hb.y)) / 2,
                (Math.Max(pa.z - ha.z, pb.z - hb.z) + Math.Min(pa.z + ha.z, pb.z + hb.z)) / 2);
        }

        static void Collide(GameObject go, Transform other, Vector3 point)
        {
            var collision = new Collision { transform = other, contacts = new[] { new ContactPoint { point = point } } };
            foreach (Component c in go.components.ToArray())
            {
                Engine.Send(c, "OnCollisionEnter", collision);
            }
        }
    }
}
