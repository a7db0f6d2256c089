// Stand-in for Unity's navigation. The NavMesh is baked from static geometry: the top face of every
// active, non-trigger box collider on an object marked isStatic. An agent walks in a straight line
// to its destination at its speed; the path is never pending.
using System.Linq;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>The nearest point of the NavMesh within maxDistance of the source.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            var points = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled && !c.isTrigger && c.gameObject.isStatic)
                .Select(c => c.bounds)
                .Select(b => new Vector3(Mathf.Clamp(sourcePosition.x, b.min.x, b.max.x), b.max.y, Mathf.Clamp(sourcePosition.z, b.min.z, b.max.z)))
                .Where(p => Vector3.Distance(p, sourcePosition) <= maxDistance).OrderBy(p => Vector3.Distance(p, sourcePosition)).ToList();
            if (points.Count == 0) return false;
            hit = new NavMeshHit { position = points[0] };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour, ITicking
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination { get; private set; }
        public bool pathPending => false;
        bool hasPath;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void ITicking.Tick()
        {
            if (!hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (transform.position == destination) hasPath = false;
        }

        public override string Describe() => hasPath ? $"NavMeshAgent walking to {destination}" : "NavMeshAgent standing";
    }
}
