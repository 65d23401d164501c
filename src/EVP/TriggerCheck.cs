using UnityEngine;
using UnityEngine.UI;

namespace EVP
{
	public class TriggerCheck : MonoBehaviour {
		public string ColideTxt;//message to show up on vehicle collison
		public string IntialTxt;//message to show at the start
		private Text CollisionTxt;//To show the message

		void Start () {
			//Store the text component in the variable
			CollisionTxt = GameObject.Find ("Objective2txt").GetComponent<Text> ();
			//Set the initial text in the at the script initiation
			CollisionTxt.text = IntialTxt;
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		//On trigger enter function checks if mission is not success and whether the parent of the object entered has tag "TruckCollider"
		//than show a collison message
		void OnTriggerEnter(Collider Col)
		{
			// After the mission succeeds, boundary hits are ignored and the message stays
			// unchanged.
			if(!GameController.MissionSuccess){
				print("Some thing Enters");
				// The entering collider is expected to have a parent object that carries the truck
				// tag.
				if(Col.transform.parent.tag=="TruckCollider"){
					GameController.VehicleCol=true;//check if vehicle has touched game object with in game controller
					CollisionTxt.color=Color.red;//set the color as red
					CollisionTxt.text=ColideTxt;//write the colider text at the top
				}
			}
		}
	}
}
