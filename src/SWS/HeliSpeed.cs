/*
 * A checkpoint on the helicopter's path: when the Rotor collider passes, it sets the spline speed
 * to newSpeed and fires myEvent; at an end point it also stops the rotor.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class HeliSpeed : MonoBehaviour
    {

        public bool EndPoint;
        splineMove HeliObject;
        public float newSpeed;
        public UnityEvent myEvent;

        // Use this for initialization
        void Start()
        {
            HeliObject = GameObject.FindGameObjectWithTag("HeliCopter").GetComponent<splineMove>();
        }

        void OnTriggerEnter(Collider other)
        {
            print(other.tag);
            // Only a collider named exactly Rotor counts; other entering colliders are only
            // logged.
            if (other.name == "Rotor")
            {
                HeliObject.ChangeSpeed(newSpeed);

                myEvent.Invoke();

                if (EndPoint)
                {
                    HeliObject.transform.GetChild(1).GetChild(0).GetComponent<CopterRotor>().enabled = false;
                    // The rotor's box collider stops being a trigger here, so it becomes solid.
                    HeliObject.transform.GetChild(1).GetChild(0).GetComponent<BoxCollider>().isTrigger = false;
                    HeliObject.transform.GetChild(1).GetChild(0).GetComponent<AudioSource>().enabled = false;
                }
            }
        }
    }
}
