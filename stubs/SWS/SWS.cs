// Stand-in for Simple Waypoint System (SWS): a PathManager holds waypoints; splineMove walks an
// object along them in straight segments each Update, at a speed (units per second) or a time
// (seconds per segment), invoking one UnityEvent per waypoint on reaching it, with no loop, a loop
// or ping-pong; navMove walks the same waypoints through the object's NavMeshAgent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

namespace SWS
{
    /// <summary>A path: its waypoints, or when none are set, its children in order.</summary>
    public class PathManager : MonoBehaviour
    {
        [SerializeField] Transform[] _waypoints;

        public Transform[] waypoints
        {
            get
            {
                if (_waypoints != null && _waypoints.Length > 0) return _waypoints;
                return transform.Cast<Transform>().ToArray();
            }
            set { _waypoints = value; }
        }

        /// <summary>The waypoints' world positions.</summary>
        public Vector3[] GetPathPoints()
        {
            return waypoints.Select(w => w.position).ToArray();
        }

        public int GetWaypointCount() { return waypoints.Length; }

        /// <summary>The index of a waypoint in the points the movers walk (the same index on a straight path).</summary>
        public int GetWaypointIndex(int point) { return point; }
    }

    /// <summary>Route stepping shared by the movers: the next waypoint after one is reached.</summary>
    static class Route
    {
        internal const int Loop = 1, PingPong = 2;

        /// <summary>The next waypoint index, or -1 at the end; jumpToStart is set when a loop starts over.</summary>
        internal static int Next(int reached, int count, int loopType, ref int direction, out bool jumpToStart)
        {
            jumpToStart = false;
            int next = reached + direction;
            if (next >= 0 && next < count) return next;
            if (loopType == Loop) { jumpToStart = true; direction = 1; return 0; }
            if (loopType == PingPong && count > 1) { direction = -direction; return reached + direction; }
            return -1;
        }

        internal static void FitEvents(List<UnityEvent> events, int count)
        {
            while (events.Count < count) events.Add(new UnityEvent());
        }

        internal static void Invoke(List<UnityEvent> events, int index)
        {
            if (index < events.Count && events[index] != null) events[index].Invoke();
        }
    }

    /// <summary>What the movers share: the path, one event a waypoint, and where along the path they are.</summary>
    public abstract class PathMover : MonoBehaviour
    {
        /// <summary>The path to walk.</summary>
        public PathManager pathContainer;

        /// <summary>One event a waypoint, invoked when the object reaches that waypoint.</summary>
        public List<UnityEvent> events = new List<UnityEvent>();

        // Walking state: not part of the component's saved fields, so a copy made by Instantiate starts still.
        [System.NonSerialized] protected Vector3[] points = new Vector3[0];
        [System.NonSerialized] protected bool moving, paused;
        [System.NonSerialized] protected int target, direction = 1, run;

        /// <summary>Takes the path's points and heads for the first; false when there is nothing to walk.</summary>
        protected bool BeginPath()
        {
            run++;
            if (pathContainer == null)
            {
                Debug.LogWarning(name + ": " + GetType().Name + " has no path to walk");
                moving = false;
                return false;
            }
            points = pathContainer.GetPathPoints();
            Route.FitEvents(events, points.Length);
            moving = points.Length > 0;
            paused = false;
            target = 0;
            direction = 1;
            return moving;
        }

        /// <summary>
        /// Invokes the reached waypoint's event and picks the next; -1 when this walk should not go on
        /// (it ended, or the event stopped or restarted it). jump: a loop starts over at the next.
        /// </summary>
        protected int ReachWaypoint(int loopType, out bool jump)
        {
            jump = false;
            int myRun = run;
            Route.Invoke(events, target);
            if (run != myRun || !moving) return -1;
            int next = Route.Next(target, points.Length, loopType, ref direction, out jump);
            if (next < 0) moving = false;
            return next;
        }
    }

    /// <summary>Moves its object along a path's waypoints.</summary>
    public class splineMove : PathMover
    {
        public enum TimeValue { time, speed }
        public enum LoopType { none, loop, pingPong }

        /// <summary>Units per second (TimeValue.speed) or seconds per segment (TimeValue.time).</summary>
        public float speed = 5f;

        public TimeValue timeValue = TimeValue.time;

        public LoopType loopType = LoopType.none;

        /// <summary>Whether the object first walks from where it is to the first waypoint (else it is put there).</summary>
        public bool moveToPath;

        [System.NonSerialized] Vector3 segmentStart;
        [System.NonSerialized] float segmentTime;

        /// <summary>Starts walking the path from its first waypoint.</summary>
        public void StartMove()
        {
            if (BeginPath() && !moveToPath) transform.position = points[0];
            segmentStart = transform.position;
            segmentTime = 0f;
        }

        /// <summary>Holds the object where it is until Resume.</summary>
        public void Pause() { paused = true; }

        public void Resume() { paused = false; }

        void Update()
        {
            if (!moving || paused) return;
            float dt = Time.deltaTime;
            for (int guard = 0; guard < 1000 && moving && !paused; guard++)
            {
                Vector3 goal = points[target];
                if (timeValue == TimeValue.speed)
                {
                    float distance = Vector3.Distance(transform.position, goal);
                    float step = Mathf.Max(speed, 0f) * dt;
                    if (step < distance - 1e-5f)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, goal, step);
                        return;
                    }
                    dt = speed > 0f ? Mathf.Max(0f, dt - distance / speed) : 0f;
                }
                else
                {
                    segmentTime += dt;
                    if (segmentTime < speed - 1e-5f)
                    {
                        transform.position = Vector3.Lerp(segmentStart, goal, segmentTime / speed);
                        return;
                    }
                    dt = Mathf.Max(0f, segmentTime - Mathf.Max(speed, 0f));
                }
                transform.position = goal;
                if (!Reach()) return;
            }
        }

        /// <summary>Invokes the reached waypoint's event and picks the next; false when this walk should not go on this frame.</summary>
        bool Reach()
        {
            bool jump;
            int next = ReachWaypoint((int)loopType, out jump);
            if (next < 0) return false;
            if (jump) transform.position = points[next];
            target = next;
            segmentStart = transform.position;
            segmentTime = 0f;
            return true;
        }
    }

    /// <summary>Moves its object along a path's waypoints through its NavMeshAgent.</summary>
    public class navMove : PathMover
    {
        public enum LoopType { none, loop, pingPong }

        const float FallbackSpeed = 3.5f;

        public LoopType loopType = LoopType.none;

        void Head()
        {
            NavMeshAgent agent = GetComponent<NavMeshAgent>();
            if (agent != null && agent.enabled)
            {
                agent.isStopped = false;
                agent.SetDestination(points[target]);
            }
        }

        void Update()
        {
            if (!moving || paused) return;
            float budget = FallbackSpeed * Time.deltaTime;
            for (int guard = 0; guard < 1000 && moving && !paused; guard++)
            {
                Vector3 goal = points[target];
                NavMeshAgent agent = GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled)
                {
                    if (Vector3.Distance(transform.position, goal) > Mathf.Max(agent.stoppingDistance, 0.01f)) return;
                }
                else
                {
                    float distance = Vector3.Distance(transform.position, goal);
                    transform.position = Vector3.MoveTowards(transform.position, goal, budget);
                    if (budget < distance - 1e-5f) return;
                    budget = Mathf.Max(0f, budget - distance);
                }
                bool jump;
                int next = ReachWaypoint((int)loopType, out jump);
                if (next < 0) return;
                if (jump)
                {
                    if (agent != null && agent.enabled) agent.Warp(points[next]);
                    else transform.position = points[next];
                }
                target = next;
                Head();
            }
        }
    }
}
