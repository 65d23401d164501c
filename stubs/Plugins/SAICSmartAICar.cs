// Stand-in for the AI-driving package's car (global SAICSmartAICar): while enabled it drives its
// transform toward the current waypoint of its SAICWaypointsContainer at a set speed, counting each
// waypoint it reaches and going round again after the last.
using UnityEngine;

public class SAICSmartAICar : MonoBehaviour
{
    public SAICWaypointsContainer waypointsContainer;
    public float speed = 5f;
    public int currentWaypoint;
    public int totalWaypointPassed;

    void Update()
    {
        if (!waypointsContainer || waypointsContainer.waypoints.Count == 0) return;
        if (currentWaypoint >= waypointsContainer.waypoints.Count) currentWaypoint = 0;
        Vector3 target = waypointsContainer.waypoints[currentWaypoint].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.001f)
        {
            currentWaypoint++;
            totalWaypointPassed++;
        }
    }
}
