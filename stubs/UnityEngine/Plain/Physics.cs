// Stand-in for the Unity engine (UnityEngine.dll): colliders, rigidbodies and the physics queries.
// Plain: bodies hold their values and nothing is simulated or hit.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        // The world-space box around the collider, from its shape, the transform's position and scale.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); }
        }

        /// <summary>
        /// The size is only scaled, never turned with the transform's rotation, so a rotated
        /// collider gets a smaller box here than in Unity, whose world-space bounds enclose the
        /// rotated shape. The enabled flag is also ignored, where Unity gives an empty box for a
        /// disabled collider.
        /// </summary>
        protected Bounds WorldBounds(Vector3 center, Vector3 size)
        {
            if (transform == null) return new Bounds(center, size);
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return WorldBounds(center, size); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
                size[direction] = Math.Max(height, radius * 2f);
                return WorldBounds(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public override Bounds bounds
        {
            get { return sharedMesh != null ? WorldBounds(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds; }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        // The world-space box: the size scaled by the transform, around its position.
        public Bounds bounds
        {
            get
            {
                if (transform == null) return new Bounds(Vector3.zero, size);
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class Rigidbody : Component
    {
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public struct RaycastHit
    {
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    // Nothing is hit: every query reports no hit.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return new RaycastHit[0]; }
    }

    // Nothing is hit: every query reports no hit.
    public static class Physics2D
    {
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction) { return new RaycastHit2D[0]; }
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance) { return new RaycastHit2D[0]; }
    }
}
