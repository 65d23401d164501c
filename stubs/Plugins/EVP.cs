// Stand-in for the vehicle-physics package (namespace EVP): no physics; the vehicle's speed is
// read from its Rigidbody velocity along its forward axis, which the host sets.
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float maxDriveForce = 2000f;

        /// <summary>Signed speed in m/s along the forward axis (from the yaw); negative in reverse.</summary>
        public float speed
        {
            get
            {
                Rigidbody body = GetComponent<Rigidbody>();
                if (!body) return 0f;
                double yaw = transform.eulerAngles.y * Math.PI / 180.0;
                return (float)(body.velocity.x * Math.Sin(yaw) + body.velocity.z * Math.Cos(yaw));
            }
        }

        /// <summary>Stands the vehicle upright, keeping its heading, and brings it to rest.</summary>
        public void ResetVehicle()
        {
            transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
            Rigidbody body = GetComponent<Rigidbody>();
            if (body) body.velocity = Vector3.zero;
            Debug.Log("VehicleController: " + name + " reset upright, at rest");
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public int cameraView;
        public int cameraViews = 3;

        public void ChangeCamView()
        {
            cameraView = (cameraView + 1) % cameraViews;
            Debug.Log("VehicleCameraController: camera view " + cameraView);
        }
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public static bool TiltControl;
    }
}
