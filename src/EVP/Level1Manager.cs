/*
 * Runs a timed checkpoint course. Update adds elapsed time and shows it rounded to one decimal,
 * and each call to EnableNextPoint plays the collect sound and moves the active marker along
 * Chkpnts. Reaching the second-to-last index lights the parking pad and shows the parking prompt.
 * The call after that ends the mission, grades by time and the shared GameController.VehicleCol
 * flag, and starts a coroutine that reports the win and then freezes the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

namespace EVP
{
public class Level1Manager : MonoBehaviour {

    Text infoTxtFinal, Status1;

	float Timer;
		AudioClip otherClip;
		AudioSource audio;

	public Transform[] Chkpnts;
	private int CurChekPnt;

		public GameObject EndParkingPoint;

        public static Level1Manager Instance;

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
            // The clock stops once the mission is won or the game has ended, so the grade uses the
            // finish time.
            if (!GameController.MissionSuccess && !GameController.GameIsEnd) {
                Timer = Timer + Time.deltaTime;
            }

			Status1.text = Math.Round(Timer,1).ToString();

        }

		public void EnableNextPoint()
		{

			audio.Play ();
		// With five checkpoints (0–4), calls at 0, 1 and 2 just advance, the call at 3 opens the
		// parking pad and moves to 4, and the call at 4 finishes.
		if (CurChekPnt < Chkpnts.Length-2) {
			Chkpnts [CurChekPnt].gameObject.SetActive (false);
			CurChekPnt++;
			Chkpnts [CurChekPnt].gameObject.SetActive (true);
		
		} else if (CurChekPnt < Chkpnts.Length-1 && CurChekPnt >0 ) {
				
			// The main text is looked up only here, and the finishing branch below reuses it, so
			// that branch expects this one to have run first.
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


			// At most 22 s without a collision gives 3 stars, and a collision or more time gives
			// 2. Over 22 s with a collision gives 1; for example, 25 s with no collision gives 2.
			if ( Timer <= 22 && !GameController.VehicleCol)
			{
				StarsInfo [4] = "3";
				
			}
			else if (Timer <= 22  && GameController.VehicleCol  || Timer >= 22 && !GameController.VehicleCol)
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
            // The freeze happens after MissionAchived, a second after the win.
            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ; 


		}

	}

}
