/*
 * Holds an ordered list of waypoint Transforms. In the editor it draws each one as a small solid
 * sphere inside a 20-unit wire sphere, joined by green lines in list order.
 */
using System.Collections.Generic;
using UnityEngine;
public class SAICWaypointsContainer : MonoBehaviour {

	public List<Transform> waypoints = new List<Transform>();

	void OnDrawGizmos() {
		for(int i=0; i < waypoints.Count; i++) {
			Gizmos.color = new Color(0, 1, 1, 0.3f);
			Gizmos.DrawSphere(waypoints[i].transform.position, 2.0f);
			Gizmos.DrawWireSphere(waypoints[i].transform.position, 20.0f);
			if(i < waypoints.Count - 1)	{
				if (waypoints[i] && waypoints[i + 1] && (waypoints.Count > 0)) {
					Gizmos.color = Color.green;
					Gizmos.DrawLine(waypoints[i].transform.position, waypoints[i + 1].transform.position);
					// With three or more waypoints, this also closes the loop from the last
					// waypoint back to the first.
					if(i < waypoints.Count - 2)
						Gizmos.DrawLine(waypoints[waypoints.Count - 1].transform.position, waypoints[0].transform.position);
				}
			}
		}
	}
}
