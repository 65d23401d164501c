using UnityEngine;

namespace EVP
{
    public class WaterExplosion : MonoBehaviour
    {

        GameObject PlayerVehicle;
        GameObject particleEffect;
        public AudioClip otherClip;
        public GameObject SplashParticle; 	// Water Splash particle


        // Use this for initialization
        void Start()
        {
            PlayerVehicle = GameObject.FindGameObjectWithTag("Player");
            particleEffect = GameObject.FindGameObjectWithTag("Particles");		// Vehicle Destruction Particle Effect
            // Found while still active, since tag lookups skip inactive objects, then hidden until
            // the truck reaches water.
            particleEffect.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider otherObj)
        {
            // The GameIsEnd check makes this fire only once per run.
            if (otherObj.transform.parent.tag == "TruckCollider" && GameController.GameIsEnd == false)
            {

                Vector3 VehiclePos = PlayerVehicle.transform.position; 		// Players Vehicle Position
                Instantiate(SplashParticle, new Vector3(VehiclePos.x, VehiclePos.y + .5f, VehiclePos.z), Quaternion.Euler(0, 180, 0)); // Instantiat the splash Particle
                AudioSource audiosrc = GetComponent<AudioSource>();		// Get crush sound audioSource
                audiosrc.Play();

                particleEffect.transform.eulerAngles = new Vector3(0, 0, 0);		// Set the particle effect angle
                particleEffect.transform.parent = null;		// Detach partcle effect from parent
                particleEffect.SetActive(true);		// Enable Vehicle Destructuion Particle Effect
                particleEffect.transform.parent = null;

                // Both flags are set before MissionFailedFunc, so a rewarded video reloads the
                // level rather than reviving the vehicle in the water.
                GameController.GameIsEnd = true;			// Set GameIsEnd true
                GameController.WaterDestruction = true;

                Destroy(particleEffect, 1.5f);
                GameController.instance.MissionFailedFunc();
            }
        }

    } // End of Script
}
