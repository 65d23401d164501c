/*
 * Times a checkpoint run and finishes it at the parking pad. Update adds elapsed time and shows it
 * rounded to one decimal, and EnableNextPoint plays the collect sound and advances the active
 * checkpoint on each call. The second-to-last checkpoint turns on the parking pad, and the next
 * call ends the mission, grades it against a 30-second limit and the shared collision flag, and
 * starts a coroutine. That coroutine waits a second, reports the win and then locks the player's
 * Rigidbody.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

namespace EVP
{
	public class Level1aManager : MonoBehaviour {

		

		Text infoTxtFinal, Status1;

		float Timer;
		AudioClip otherClip;
		AudioSource audio;

		public Transform[] Chkpnts;
		private int CurChekPnt;

		public GameObject EndParkingPoint;

        public static Level1aManager Instance;

        public GameObject Target_Vehicle;

		public string[] StarsInfo;

        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
			Status1 = GameObject.Find ("Objective1Txt").GetComponent<Text> ();

			audio = GetComponent<AudioSource>();
			otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
			audio.clip = otherClip;

			Chkpnts[CurChekPnt].gameObject.SetActive (true);

		}


		// Update is called once per frame
		void Update()
		{
			// Only a win stops the clock; an ended game without a win keeps counting.
			if (!GameController.MissionSuccess) {
				Timer = Timer + Time.deltaTime;
			}

			Status1.text = Math.Round(Timer,1).ToString();

		}

		public void EnableNextPoint()
		{

			audio.Play ();
			// With three checkpoints, the call at 0 advances to 1, the call at 1 opens the parking
			// pad and moves to 2, and the call at 2 finishes.
			if (CurChekPnt < Chkpnts.Length-2) {
				Chkpnts [CurChekPnt].gameObject.SetActive (false);
				CurChekPnt++;
				Chkpnts [CurChekPnt].gameObject.SetActive (true);

			} else if (CurChekPnt < Chkpnts.Length-1 && CurChekPnt >0 ) {

				// The main text is fetched only in this branch, and the finishing branch reuses
				// it.
				infoTxtFinal = GameObject.Find ("MainInfoTxt").GetComponent<Text> ();


				infoTxtFinal.color = Color.green;


				infoTxtFinal.text = "Good Work! Go to the Parking pad!"; 


				EndParkingPoint.GetComponent<ParkingPointColor> ().enabled = true;
				Chkpnts [CurChekPnt].gameObject.SetActive (false);
				CurChekPnt++;
				Chkpnts [CurChekPnt].gameObject.SetActive (true);


			} else {
				GameController.MissionSuccess = true;
				GameObject InGameUIPanel = GameObject.Find ("GamePlayUI");


				infoTxtFinal.color = Color.yellow;

				infoTxtFinal.text = "Misssion Completed!";

				EndParkingPoint.GetComponent<ParkingPointColor> ().enabled = false;	
				InGameUIPanel.SetActive (false);

				// Turns off the main camera's VehicleCameraController for the end screen.
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<VehicleCameraController>().enabled =false;
				StartCoroutine (MissionSuccess (1f));




				// 30-second limit: 29.5 s with a collision gives 2 stars, and 31 s with a
				// collision gives 1.
				if ( Timer <= 30 && !GameController.VehicleCol)
				{
					StarsInfo [4] = "3";

				}
				else if (Timer <= 30  && GameController.VehicleCol  || Timer >= 30 && !GameController.VehicleCol)
				{
					StarsInfo [4] = "2";

				}
				else 
				{
					StarsInfo [4] = "1";
				}
				// The summary uses the raw, unrounded time.
				StarsInfo [3] = "Your Time : " +  Timer;



				GameController.instance.LevelFinalInfo (StarsInfo);


			}

		}


		IEnumerator MissionSuccess(float time)
		{
			yield return new WaitForSeconds(time);
			GameController.instance.MissionAchived ();
            // The lock happens after MissionAchived, once the one-second wait is over.
            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;


		}

	}

}
