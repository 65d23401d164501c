using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Spins the helicopter's rotor about its up axis while enabled. Gamestater turns it on when
    /// the flight starts and HeliSpeed turns it off at an end point.
    /// </summary>
    public class CopterRotor : MonoBehaviour
    {
        public float RotationSpeed = 720f;

        void Update()
        {
            Vector3 Angles = transform.eulerAngles;
            transform.eulerAngles = new Vector3(Angles.x, (Angles.y + RotationSpeed * Time.deltaTime) % 360f, Angles.z);
        }
    }
}
