/*
 * When anything enters this trigger, sets the HeliCopter-tagged object moving along its spline,
 * with rotor spin and sound on.
 */
using UnityEngine;

namespace SWS
{
    public class Gamestater : MonoBehaviour
    {
        GameObject HeliStarter;

        // Use this for initialization
        void Start()
        {
            HeliStarter = GameObject.FindGameObjectWithTag("HeliCopter");
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter()
        {
            // Rotor and audio sit on the second child's first child, so the helicopter hierarchy
            // must keep that shape.
            HeliStarter.transform.GetChild(1).GetChild(0).GetComponent<CopterRotor>().enabled = true;
            HeliStarter.transform.GetChild(1).GetChild(0).GetComponent<AudioSource>().enabled = true;
            HeliStarter.GetComponent<splineMove>().enabled = true;
            print("SomeThingHere");
        }
    }
}
