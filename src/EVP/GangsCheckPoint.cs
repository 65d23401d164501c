/*
 * Sends ChkFinalStats to the GameManager-tagged object when a collider whose parent is tagged
 * TruckCollider, or a collider named AiCarCollider, enters this trigger; entries are ignored while
 * MissionSuccess is true.
 */
using UnityEngine;

namespace EVP
{
    public class GangsCheckPoint : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider Col)
        {
            print(Col.transform.parent.tag);
            if (!GameController.MissionSuccess)
            {
                if (Col.transform.parent.tag == "TruckCollider" || Col.transform.name == "AiCarCollider")
                {
                    GameObject Manager = GameObject.FindGameObjectWithTag("GameManager");
                    Manager.SendMessage("ChkFinalStats");
                }
            }
        }

    } // End of Class
}
