// Stand-in for the Unity engine (UnityEngine.dll): navigation.
// Plain: the whole world is one open walkable surface; agents hold their values and move only when told to.
using System;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
    public enum NavMeshObstacleShape { Capsule, Box }
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;

        public void ClearCorners()
        {
            m_Corners = new Vector3[0];
            status = NavMeshPathStatus.PathInvalid;
        }
    }

    public struct NavMeshBuildSettings
    {
        public int agentTypeID { get; set; }
        public float agentRadius { get; set; }
        public float agentHeight { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // Nothing bounds the surface: the ray reaches its target.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition), mask = areaMask };
            return false;
        }

        // Every point lies on the surface.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, distance = 0f, mask = areaMask, hit = true };
            return true;
        }

        // The straight line is the path.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.m_Corners = new Vector3[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        // One agent type, the default one.
        public static int GetSettingsCount() { return 1; }
        public static NavMeshBuildSettings GetSettingsByIndex(int index) { return new NavMeshBuildSettings { agentTypeID = 0, agentRadius = 0.5f, agentHeight = 2f }; }
        public static string GetSettingsNameFromID(int agentTypeID) { return agentTypeID == 0 ? "Humanoid" : null; }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float baseOffset { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool autoBraking { get; set; } = true;
        public bool isStopped { get; set; }
        public int agentTypeID { get; set; }
        public int areaMask { get; set; } = NavMesh.AllAreas;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public Vector3 velocity { get; set; }
        public bool isOnNavMesh { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public bool hasPath { get { return m_HasPath; } }
        public bool pathPending { get { return false; } }

        Vector3 Position { get { return transform != null ? transform.position : Vector3.zero; } }

        public Vector3 destination
        {
            get { return m_Destination; }
            set { SetDestination(value); }
        }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(Position, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void ResetPath() { m_HasPath = false; }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            return NavMesh.CalculatePath(Position, targetPosition, areaMask, path);
        }

        public bool SetPath(NavMeshPath path)
        {
            if (path.m_Corners.Length == 0) return false;
            return SetDestination(path.m_Corners[path.m_Corners.Length - 1]);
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
            return NavMesh.Raycast(Position, targetPosition, out hit, areaMask);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 1f;
        public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Box;
        public bool carving { get; set; }
        public bool carveOnlyStationary { get; set; } = true;
        public float carvingMoveThreshold { get; set; } = 0.1f;
        public float carvingTimeToStationary { get; set; } = 0.5f;
    }
}
