/*
 * Moves a Primitive2D through a queue of local-space waypoints, one leg at a time. addWaypoint
 * enqueues a target and raises MOVEMENT_STARTED when the object was idle. Update eases toward the
 * head of the queue and pops it once it is within tolerance. Emptying the queue, whether by
 * arrival or by clear, raises TARGET_REACHED.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnora.Core.Utils;
using UnityEngine;

namespace Welnora.Core.Utils
{
    [RequireComponent(typeof(Primitive2D))]
    public class Movement : MonoBehaviour
    {
        /// <summary>
        /// Seconds over which the lerp factor grows from 0 to 1 on each leg.
        /// </summary>
        public float time;
        /// <summary>
        /// Per-axis distance below which a waypoint counts as reached.
        /// </summary>
        public float tolerance = 0.01f;
        public Vector3 velocity;
        Primitive2D prim2D;
        float startTime;
        List<Vector2> _waypoints = new List<Vector2>();
        /// <summary>
        /// True while idle. It decides whether addWaypoint starts a new movement and whether an
        /// arrival raises TARGET_REACHED.
        /// </summary>
        bool _targetReached = true;

        public event Action<GameObject> MOVEMENT_STARTED;
        public event Action<GameObject> TARGET_REACHED;

        void Awake()
        {
            prim2D = GetComponent<Primitive2D>();
        }

        void Start()
        {
        }

        void Update()
        {
            if (_waypoints.Count <= 0) return;
            // prim2D.position is the local position, so waypoints are compared in the parent's
            // space.
            var absoluteDistanceToWaypoint = prim2D.position - currentWaypoint;
            if (Mathf.Abs(absoluteDistanceToWaypoint.x) > tolerance || Mathf.Abs(absoluteDistanceToWaypoint.y) > tolerance)
            {
                // Each frame lerps from the current position rather than from the leg's start, so
                // motion eases out. Example: with time 2, after 1 s the factor is 0.5, so each
                // frame closes half the remaining gap. From 2 s on the factor is 1 and the object
                // lands on the waypoint.
                var lerpFactor = (Time.time - startTime) / time;
                if (lerpFactor > 1)
                {
                    lerpFactor = 1;
                }
                prim2D.position = Vector2.Lerp(prim2D.position, currentWaypoint, lerpFactor);
            }
            else
            {
                Vector2 oldWaypoint = _waypoints[0];
                _waypoints.RemoveAt(0);
                // Restarts the clock so the next leg's factor begins again at 0.
                startTime = Time.time;
                if (_waypoints.Count == 0 && !_targetReached)
                {
                    // Snaps to the final waypoint exactly, removing the remaining sub-tolerance
                    // offset.
                    prim2D.position = oldWaypoint;
                    _targetReached = true;
                    if (TARGET_REACHED != null) TARGET_REACHED(gameObject);
                }
            }
        }

        public Vector2 currentWaypoint
        {
            get
            {
                // Reads the head of the queue, which throws on an empty queue, so callers must
                // check first. Update guards this with its Count check.
                return _waypoints[0];
            }
        }

        /// <summary>
        /// Raises TARGET_REACHED even when stopped early, after the queue is emptied, so a listener may
        /// queue a new waypoint. Does nothing on an empty queue.
        /// </summary>
        public void clear()
        {
            if (_waypoints.Any())
            {
                _waypoints.Clear();
                _targetReached = true;
                if (TARGET_REACHED != null) TARGET_REACHED(gameObject);
            }
        }

        public void addWaypoint(Primitive2D primitive)
        {
            if (!primitive)
            {
                return;
            }
            // A destroyed or null primitive is ignored. Otherwise its current local position is
            // copied, so later moves of the primitive are not followed.
            addWaypoint(primitive.position);
        }

        public void addWaypoint(Vector2 position)
        {
            _waypoints.Add(position);
            // Only the first waypoint after idling resets the clock and raises MOVEMENT_STARTED.
            // Waypoints added mid-move just extend the queue.
            if (_targetReached)
            {
                startTime = Time.time;
                _targetReached = false;
                if (MOVEMENT_STARTED != null) MOVEMENT_STARTED(gameObject);
            }
        }
    }
}
