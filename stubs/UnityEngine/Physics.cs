// Stand-in for part of the Unity engine (box colliders, raycasts, trigger contacts, the camera), not
// Unity: no physics solver, only boxes, overlaps and a perspective camera's screen maths.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A box (center, size) in the object's local space; bounds is its world axis-aligned box.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        /// <summary>
        /// Read-only here, whereas Unity's Collider.enabled can also be set.
        /// </summary>
        public bool enabled => m_Enabled;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        public Vector3 center { get => m_Center; set => m_Center = value; }

        public Vector3 size { get => m_Size; set => m_Size = value; }

        public Bounds bounds
        {
            get
            {
                Vector3 half = size * 0.5f;
                Bounds box = new Bounds(transform.TransformPoint(center - half), Vector3.zero);
                for (int corner = 1; corner < 8; corner++)
                {
                    Vector3 offset = new Vector3((corner & 1) == 0 ? -half.x : half.x, (corner & 2) == 0 ? -half.y : half.y, (corner & 4) == 0 ? -half.z : half.z);
                    box.Encapsulate(transform.TransformPoint(center + offset));
                }
                return box;
            }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public Vector3 normal { get; internal set; }

        public float distance { get; internal set; }

        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>
        /// The nearest active collider on a layer in the mask, triggers included.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (Collider collider in World.LiveColliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds box = collider.bounds;
                if (box.IntersectRay(ray, out float distance) && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    Vector3 point = ray.GetPoint(distance);
                    hitInfo = new RaycastHit { point = point, distance = distance, collider = collider, normal = FaceNormal(box, point) };
                }
            }
            return hitInfo.collider != null;
        }

        private static Vector3 FaceNormal(Bounds box, Vector3 point)
        {
            float[] gaps = { point.x - box.min.x, box.max.x - point.x, point.y - box.min.y, box.max.y - point.y, point.z - box.min.z, box.max.z - point.z };
            Vector3[] normals = { Vector3.left, Vector3.right, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
            int face = 0;
            for (int i = 1; i < gaps.Length; i++)
            {
                if (Mathf.Abs(gaps[i]) < Mathf.Abs(gaps[face]))
                {
                    face = i;
                }
            }
            return normals[face];
        }

        private const float Touching = 1e-4f;

        private static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x - Touching && a.max.x > b.min.x + Touching
                && a.min.y < b.max.y - Touching && a.max.y > b.min.y + Touching
                && a.min.z < b.max.z - Touching && a.max.z > b.min.z + Touching;
        }

        /// <summary>
        /// Pairs that overlap, one of them a trigger, get OnTriggerEnter once on both objects and
        /// OnTriggerExit when they part; a pair whose collider is gone is dropped silently.
        /// </summary>
        internal static void UpdateContacts(HashSet<(Collider, Collider)> contacts)
        {
            List<Collider> colliders = World.LiveColliders().ToList();
            List<Bounds> boxes = colliders.Select(c => c.bounds).ToList();
            HashSet<Collider> live = new HashSet<Collider>(colliders);
            contacts.RemoveWhere(pair => !live.Contains(pair.Item1) || !live.Contains(pair.Item2));
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Only the trigger flag is checked; Unity also needs a Rigidbody on at least
                    // one of the two objects before it sends trigger messages.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    bool overlapping = Overlap(boxes[i], boxes[j]);
                    if (overlapping && contacts.Add((a, b)))
                    {
                        entered.Add((a, b));
                    }
                    else if (!overlapping && contacts.Remove((a, b)))
                    {
                        exited.Add((a, b));
                    }
                }
            }
            // No OnTriggerStay is sent for pairs that stay overlapping, unlike Unity.
            foreach ((Collider a, Collider b) in entered)
            {
                World.SendTrigger(a.gameObject, "OnTriggerEnter", b);
                World.SendTrigger(b.gameObject, "OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in exited)
            {
                World.SendTrigger(a.gameObject, "OnTriggerExit", b);
                World.SendTrigger(b.gameObject, "OnTriggerExit", a);
            }
        }
    }

    /// <summary>
    /// A perspective camera looking along its transform's forward; the screen is Screen's size.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>
        /// Returns the first camera on an active object, ignoring tag and enabled state, while
        /// Unity's Camera.main needs an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>
        /// z is the distance from the camera along its forward.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, origin - transform.position);
        }
    }
}
