// Stand-in for the Unity engine (UnityEngine.dll): navigation.
// Plain: the whole world is one open walkable surface; agents hold their values, move when told to, and walk straight to a destination at their speed.
using System;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
    public enum NavMeshObstacleShape { Capsule, Box }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
    }

    public class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
    }

    public struct NavMeshBuildSettings
    {
        public int agentTypeID { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // Nothing bounds the surface: the ray reaches its target.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
            return false;
        }

        // Every point lies on the surface.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored here, unlike Unity, which returns false when no
            // surface point lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition, distance = 0f };
            return true;
        }

        // The straight line is the path.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.m_Corners = new Vector3[] { sourcePosition, targetPosition };
            return true;
        }

        // One agent type, the default one.
        public static int GetSettingsCount() { return 1; }
        public static NavMeshBuildSettings GetSettingsByIndex(int index) { return new NavMeshBuildSettings { agentTypeID = 0 }; }
        public static string GetSettingsNameFromID(int agentTypeID) { return agentTypeID == 0 ? "Humanoid" : null; }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float baseOffset { get; set; }
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        /// <summary>
        /// True whenever the agent is enabled on an active object, unlike Unity, which also needs
        /// the agent placed on a baked NavMesh.
        /// </summary>
        public bool isOnNavMesh { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

        Vector3 Position { get { return transform != null ? transform.position : Vector3.zero; } }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(Position, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            if (!s_moving.Contains(this)) s_moving.Add(this);
            return true;
        }

        internal static readonly System.Collections.Generic.List<NavMeshAgent> s_moving = new System.Collections.Generic.List<NavMeshAgent>();

        // Once a frame: each agent with a destination walks the straight path toward it at its speed, unless stopped.
        internal static void StepAll(float deltaTime)
        {
            foreach (NavMeshAgent agent in s_moving.ToArray())
            {
                if (agent == null || !agent.m_HasPath) { s_moving.Remove(agent); continue; }
                if (agent.isStopped || !agent.isOnNavMesh) continue;
                Vector3 offset = agent.m_Destination - agent.Position;
                // Agents here move at full speed from the first frame and never turn, whatever
                // acceleration and updateRotation say, unlike Unity's agents, which accelerate and
                // rotate along the path.
                float step = agent.speed * deltaTime;
                agent.transform.position = offset.magnitude <= step ? agent.m_Destination : agent.Position + offset.normalized * step;
            }
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            return NavMesh.CalculatePath(Position, targetPosition, NavMesh.AllAreas, path);
        }

        // Moves the agent by the offset; nothing on the surface blocks it.
        public void Move(Vector3 offset)
        {
            if (transform != null) transform.position += offset;
        }

        public bool Warp(Vector3 newPosition)
        {
            if (transform != null) transform.position = newPosition;
            m_HasPath = false;
            return true;
        }

        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            return NavMesh.Raycast(Position, targetPosition, out hit, NavMesh.AllAreas);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Box;
        public bool carving { get; set; }
        public bool carveOnlyStationary { get; set; } = true;
        public float carvingMoveThreshold { get; set; } = 0.1f;
        public float carvingTimeToStationary { get; set; } = 0.5f;
    }
}
