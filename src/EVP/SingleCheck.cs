using UnityEngine;

namespace EVP
{
    public class SingleCheck : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// The collider needs a parent. Only the truck advances the point, and only while the
        /// GameManager is active and can be found.
        /// </summary>
        void OnTriggerEnter(Collider Col)
        {
            if (Col.transform.parent.tag == "TruckCollider")
            {
                GameObject Manager = GameObject.FindGameObjectWithTag("GameManager");
                Manager.SendMessage("EnableNextPoint");

            }
        }
    } // End of Script
}
