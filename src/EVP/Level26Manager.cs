/*
 * Runs a 90-second destruction level. Update counts the timer down and shows it, and when it runs
 * out it calls EnableNextPoint once. ObjectSDestruction is called per destroyed object to raise
 * the count and update both HUD texts. EnableNextPoint plays the collect sound, marks the mission
 * won, freezes the player, grades by the count and starts a coroutine that reports the win a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

namespace EVP
{
	public class Level26Manager : MonoBehaviour {

		

		Text infoTxtFinal, Status1;

		float Timer;
		AudioClip otherClip;
		AudioSource audio;

		public static Level26Manager Instance;

        public GameObject Target_Vehicle;

		public static bool VehicleCol;

		GameObject Status2, ExtraGUI3, ExtraGUI1;

		int ObjDestroyed;

		private int CurChekPnt;

		public string[] StarsInfo;
		bool thisMissionCompleted;

        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {

			// Countdown start in seconds.
			Timer = 90f;
			infoTxtFinal = GameObject.Find ("MainInfoTxt").GetComponent<Text> ();
			infoTxtFinal.text = "Find and Destroy all of the Obejcts around you!"; 


			Status1 = GameObject.Find ("Objective1Txt").GetComponent<Text> ();
			Status1.text = ": 0";


			ExtraGUI3 = GameObject.Find ("ExtraGUI3");

			ExtraGUI1 = GameObject.Find ("ExtraGUI1");
			ExtraGUI1.GetComponent<Text> ().text = "Time :";

			Status2 = GameObject.Find ("Objective2txt");
			Status2.GetComponent<Text> ().text = "Objects Destroyed : None";

			audio = GetComponent<AudioSource>();
			otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
			audio.clip = otherClip;

		}



		void Update()
        {
           // The timer drops by frame time, so it usually ends slightly below zero. The first
           // frame at or under zero triggers the finish, and thisMissionCompleted stops it
           // repeating.
           if (Timer > 0) {
				Timer -= Time.deltaTime;
				Status1.text = Math.Round (Timer, 1).ToString ();

			} else if (!thisMissionCompleted) {
				EnableNextPoint ();
				thisMissionCompleted = true;
			}
            
        }

		public void EnableNextPoint()
		{

				audio.Play ();
		

		GameController.MissionSuccess = true;
		GameObject InGameUIPanel = GameObject.Find ("GamePlayUI");


		infoTxtFinal.color = Color.yellow;

				infoTxtFinal.text = "Misssion Completed!";


        Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;


		StartCoroutine (MissionSuccess (1f));

			// 12 or more objects gives 3 stars, 9 to 11 gives 2 and fewer gives 1; for example, 10
			// objects gives 2.
			if (ObjDestroyed >= 12)
			{
				StarsInfo [4] = "3";

			}
			else if (ObjDestroyed >= 9)
			{
				StarsInfo [4] = "2";

			}
			else 
			{
				StarsInfo [4] = "1";
			}
			StarsInfo [3] = "You Destroyed : " +  ObjDestroyed.ToString() + " Things" ;

			GameController.instance.LevelFinalInfo (StarsInfo);

		}


		/// <summary>
		/// While time remains, Update overwrites Status1 with the clock on the next frame, so
		/// Status2 is where the count stays visible.
		/// </summary>
		public void ObjectSDestruction()
		{
			ObjDestroyed++;
			Status1.text = ": " +ObjDestroyed;
			Status2.GetComponent<Text> ().text ="Objects Destroyed : "+ ObjDestroyed;


		}


		IEnumerator MissionSuccess(float time)
		{
			yield return new WaitForSeconds(time);
			GameController.instance.MissionAchived ();

		}

	}

}
