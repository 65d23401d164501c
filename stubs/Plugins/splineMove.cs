// Stand-in for the path-movement package's mover (SWS.splineMove): while enabled it moves its
// transform from way point to way point at its speed, stopping at the last.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        public float speed = 10f;
        int nextPoint;

        public void ChangeSpeed(float value) { speed = value; }

        void Update()
        {
            if (nextPoint >= waypoints.Length) return;
            Vector3 target = waypoints[nextPoint].position;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target) < 0.001f) nextPoint++;
        }
    }
}
