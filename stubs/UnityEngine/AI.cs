// Stand-in for Unity's navigation (UnityEngine.AI): a NavMeshAgent moves its transform straight
// toward its destination at its speed, turning toward it, once per frame. There is no mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 _destination;
        bool _hasPath;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool updateRotation = true;

        public Vector3 destination
        {
            get { return _destination; }
            set { SetDestination(value); }
        }

        /// <summary>
        /// Always true here, with no path planned; Unity returns false when the request fails.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            _hasPath = true;
            return true;
        }

        public Vector3 steeringTarget { get { return _hasPath ? _destination : transform.position; } }

        public Vector3 velocity { get; private set; }

        /// <summary>
        /// No navmesh check here; Unity's Warp fails off the mesh.
        /// </summary>
        public bool Warp(Vector3 position) { transform.position = position; return true; }

        void Update()
        {
            if (!_hasPath || isStopped) { velocity = Vector3.zero; return; }
            Vector3 pos = transform.position;
            Vector3 next = Vector3.MoveTowards(pos, _destination, speed * Time.deltaTime);
            velocity = (next - pos) / Time.deltaTime;
            Vector3 dir = _destination - pos;
            if (updateRotation && new Vector3(dir.x, 0f, dir.z).sqrMagnitude > 1e-6f)
                transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            transform.position = next;
            if (Vector3.Distance(next, _destination) <= Mathf.Max(stoppingDistance, 1e-4f)) velocity = Vector3.zero;
        }
    }
}
