// Stand-in for the SWS waypoint-path plug-in: a small working replacement. A path is a list of
// waypoints (closed paths loop); splineMove moves its object along the path at `speed` units a
// second of scaled time and calls the events set on a waypoint when it reaches it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public bool closed;
        /// <summary>Per waypoint, what is called on reaching it (null for none).</summary>
        public Action[] events = new Action[0];
    }

    public static class WaypointManager
    {
        public static readonly Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed;
        /// <summary>With it set, SetPath moves from where the object stands to the new path's start.</summary>
        public bool moveToPath;
        private int next;

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        public void SetPath(PathManager newPath)
        {
            pathContainer = newPath;
            next = 0;
            if (!moveToPath)
                transform.position = newPath.waypoints[0];
        }

        void Update()
        {
            float step = speed * Time.deltaTime;
            while (step > 0 && pathContainer != null && next < pathContainer.waypoints.Length)
            {
                Vector3 from = transform.position, to = pathContainer.waypoints[next];
                float gap = Vector3.Distance(from, to);
                if (gap > step)
                {
                    transform.position = from + (to - from) * (step / gap);
                    return;
                }
                transform.position = to;
                step -= gap;
                PathManager path = pathContainer;
                int reached = next++;
                if (next == path.waypoints.Length && path.closed)
                    next = 0;
                if (reached < path.events.Length && path.events[reached] != null)
                    path.events[reached]();
            }
        }

        public override string ToString()
        {
            return "path " + (pathContainer == null ? "none" : pathContainer.name) + ", speed " + speed + ", next waypoint " + next;
        }
    }
}
