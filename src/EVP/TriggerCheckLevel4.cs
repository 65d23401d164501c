using UnityEngine;
using UnityEngine.UI;

namespace EVP
{
	public class TriggerCheckLevel4 : MonoBehaviour {

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		//On trigger enter function checks if mission is not success and whether the parent of the object entered has tag "TruckCollider"
		void OnTriggerEnter(Collider Col)
		{
			// The message is fixed here instead of set from the inspector.
			string ColideTxt = "Border Touched!";
			// The label is found on every entry and never given an initial text, so it keeps its
			// text until a hit.
			Text  CollisionTxt= GameObject.Find("Objective2txt").GetComponent<Text>();
			if(!GameController.MissionSuccess){
				if(Col.transform.parent.tag=="TruckCollider"){
					GameController.VehicleCol=true;//check if vehicle has touched game object with in game controller
					CollisionTxt.color=Color.red;//set the color as red
					CollisionTxt.text=ColideTxt;//write the colider text at the top
				}
			}
		}
	}
}
