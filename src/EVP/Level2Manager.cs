/*
 * Runs a level where two stars are picked up before parking. Each pickup calls StartCollection,
 * which raises the count, updates the HUD and prompts for the parking pad at two. Reaching the pad
 * calls EnableNextPoint, which plays the collect sound, freezes the player, hides the gameplay UI,
 * grades by pickups and passes StarsInfo to GameController. Start must run first, because it binds
 * the HUD texts, shows the first checkpoint and loads the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace EVP
{
	public class Level2Manager : MonoBehaviour {

		

		Text infoTxtFinal, Status1;

		float Timer;
		AudioClip otherClip;
		AudioSource audio;

		public GameObject EndParkingPoint;

        public static Level2Manager Instance;

        public GameObject Target_Vehicle;

		public static bool VehicleCol;

		public GameObject Status2;

		GameObject ExtraGUI3, ExtraGUI1;

		private int stars;

		public Transform[] Chkpnts;
		/// <summary>
		/// Never advanced in this class, so only the first checkpoint is shown and Chkpnts must not
		/// be empty.
		/// </summary>
		private int CurChekPnt;

		public string[] StarsInfo;

        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
			infoTxtFinal = GameObject.Find ("MainInfoTxt").GetComponent<Text> ();

			Status1 = GameObject.Find ("Objective1Txt").GetComponent<Text> ();
			Status1.text = ": 0/2";


			ExtraGUI3 = GameObject.Find ("ExtraGUI3");

			ExtraGUI1 = GameObject.Find ("ExtraGUI1");
			ExtraGUI1.GetComponent<Text> ().text = "Stars";

			ExtraGUI3.SetActive (false);

			Status2 = GameObject.Find ("Objective2");

			Status2.SetActive (false);

			Chkpnts[CurChekPnt].gameObject.SetActive (true);

			audio = GetComponent<AudioSource>();
			otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
			audio.clip = otherClip;

		}



        


        // Update is called once per frame
        void Update()
        {
           
            
        }

		/// <summary>
		/// Marks the mission won before grading. Pickups map to stars as 2 → 3, 1 → 2 and anything
		/// else → 1, so parking with none still earns one.
		/// </summary>
		public void EnableNextPoint()
		{

				audio.Play ();
		

		GameController.MissionSuccess = true;
		GameObject InGameUIPanel = GameObject.Find ("GamePlayUI");


		infoTxtFinal.color = Color.yellow;

				infoTxtFinal.text = "Misssion Completed!";


        Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

				EndParkingPoint.GetComponent<ParkingPointColor> ().enabled = false;	
				InGameUIPanel.SetActive (false);


		StartCoroutine (MissionSuccess (1f));


			if (stars == 2)
			{
				StarsInfo [4] = "3";

			}
			else if (stars == 1)
			{
				StarsInfo [4] = "2";

			}
			else 
			{
				StarsInfo [4] = "1";
			}
			// StarsInfo needs at least five entries: index 3 is the summary line and index 4 the
			// rating.
			StarsInfo [3] = "Stars Collected : " +  stars.ToString();

			GameController.instance.LevelFinalInfo (StarsInfo);

		}





		/// <summary>
		/// The second pickup switches the main text to the parking-pad prompt.
		/// </summary>
		public void StartCollection()
		{
			stars++;
			Status1.text = ": " + stars +"/2";
			if (stars == 2) {
				infoTxtFinal.color = Color.green;
				infoTxtFinal.text = "Good Work! Go to the Parking pad!";
			}

		}


		/// <summary>
		/// Waits the given seconds before reporting the win to GameController.
		/// </summary>
		IEnumerator MissionSuccess(float time)
		{
			yield return new WaitForSeconds(time);
			GameController.instance.MissionAchived ();

		}


	}

}
