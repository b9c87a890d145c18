// Stand-in for UnityEngine.AI: a NavMeshAgent walks straight to its destination at its speed;
// NavMesh.SamplePosition answers with the point itself. Every point counts as on the mesh.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        /// <summary>
        /// maxDistance and areaMask are ignored here. The answer is always the source point and
        /// true, where Unity returns the nearest point on the baked mesh within maxDistance, or
        /// false when it finds none.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float radius = 0.5f;
        public float height = 2f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public int avoidancePriority = 50;
        public bool updatePosition = true;
        public bool updateRotation = true;
        [System.NonSerialized] Vector3? destination;
        [System.NonSerialized] internal Vector3 simulatedPosition;
        [System.NonSerialized] bool placed;

        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh) return false;
            destination = target;
            Engine.onUpdate -= Walk;
            Engine.onUpdate += Walk;
            return true;
        }

        public void ResetPath() { destination = null; }

        Vector3 Position => updatePosition || !placed ? transform.position : simulatedPosition;

        public float remainingDistance => destination.HasValue ? (destination.Value - Position).magnitude : 0f;

        /// <summary>Straight at the destination at full speed, zero within the stopping distance.</summary>
        public Vector3 desiredVelocity
        {
            get
            {
                if (!destination.HasValue || !isOnNavMesh) return Vector3.zero;
                Vector3 d = destination.Value - Position;
                return d.magnitude <= Mathf.Max(stoppingDistance, 0.01f) ? Vector3.zero : d.normalized * speed;
            }
        }

        void Walk()
        {
            if (destroyed)
            {
                Engine.onUpdate -= Walk;
                return;
            }
            if (!placed || updatePosition) simulatedPosition = transform.position;
            placed = true;
            if (!isOnNavMesh || !destination.HasValue) return;
            // The agent moves in a straight line at full speed from the first frame, with no
            // acceleration, avoidance or braking, unlike Unity's agent.
            Vector3 step = desiredVelocity * Time.deltaTime;
            Vector3 left = destination.Value - simulatedPosition;
            if (step.magnitude > left.magnitude) step = left;
            simulatedPosition += step;
            if (!updatePosition) return;
            transform.position = simulatedPosition;
            if (updateRotation && step.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.LookRotation(new Vector3(step.x, 0f, step.z).sqrMagnitude > 1e-8f ? new Vector3(step.x, 0f, step.z) : step);
        }
    }
}
