/*
 * Runs a cargo level in which balls must reach the parking pad. BallGroundCol counts each ball
 * that lands on the ground, warns at two and fails the mission at the third, while EnableNextPoint
 * ends a successful run and grades it by how many fell. After a failure, VideoWatchedSaveMe puts
 * the three balls back at their starting points, parks them as kinematic bodies and resets the
 * count. ClickToStartAgain then returns the player and balls to physics. GameController's
 * MissionSuccess and GameIsEnd flags are shared state set and cleared here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace EVP
{
	public class Level21Manager : MonoBehaviour {

		

		Text infoTxtFinal, Status1;

		float Timer;
		AudioClip otherClip;
		AudioSource audio;

		public GameObject EndParkingPoint;

        public static Level21Manager Instance;

        public GameObject Target_Vehicle;

		/// <summary>
		/// Static flag raised by VideoWatchedSaveMe; nothing in this class clears it.
		/// </summary>
		public static bool ResetBalls;

		public static bool VehicleCol;

		GameObject Status2, ExtraGUI3, ExtraGUI1;

		/// <summary>
		/// Balls fallen so far; three means failure.
		/// </summary>
		int BallCol;

		public Transform[] Chkpnts;
		private int CurChekPnt;

		public string[] StarsInfo;

		/// <summary>
		/// Parallel arrays: ball i goes back to BallsIntialPos[i], so both need at least three
		/// entries.
		/// </summary>
		public Transform[] BallsIntialPos;
		public Transform[] CargoBallsObj;

        // Use this for initialization
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
			infoTxtFinal = GameObject.Find ("MainInfoTxt").GetComponent<Text> ();

			Status1 = GameObject.Find ("Objective1Txt").GetComponent<Text> ();
			Status1.text = ": 0/3";


			ExtraGUI3 = GameObject.Find ("ExtraGUI3");

			ExtraGUI1 = GameObject.Find ("ExtraGUI1");
			ExtraGUI1.GetComponent<Text> ().text = "Ball Falls";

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

			// Falls map to stars as 0 → 3, 1 → 2 and anything else → 1, so a win with two falls
			// gets 1 star.
			if (BallCol == 0 )
			{
				StarsInfo [4] = "3";

			}
			else if (BallCol == 1 )
			{
				StarsInfo [4] = "2";

			}
			else 
			{
				StarsInfo [4] = "1";
			}
			StarsInfo [3] = "Balls Falled : " +  BallCol.ToString();

			GameController.instance.LevelFinalInfo (StarsInfo);

		}


		public void BallGroundCol()
		{
			// Falls after a win are ignored, so the graded count cannot change.
			if (!GameController.MissionSuccess) {
				BallCol++;
				Status1.text = ": " + BallCol + "/3";
				// Two of three fallen leaves one ball, hence the warning.
				if (BallCol == 2) {
					infoTxtFinal.color = Color.red;
					infoTxtFinal.text = "Warning: 1 ball remaining Take it to the Parking pad Safely!"; 
				}
				// On the third fall the player is made kinematic, so physics no longer moves it,
				// and the failure path runs.
				if (BallCol > 2) {
					Target_Vehicle.GetComponent<Rigidbody> ().isKinematic = true;
					GameController.GameIsEnd = true;
					GameController.instance.MissionFailedFunc ();
				}
			}
		}


		IEnumerator MissionSuccess(float time)
		{
			yield return new WaitForSeconds(time);
			GameController.instance.MissionAchived ();

		}



		public void VideoWatchedSaveMe()
		{
			ResetBalls = true;

			CargoBallsObj [0].position = BallsIntialPos [0].position;
			// Kinematic balls stay where they are placed until ClickToStartAgain releases them.
			CargoBallsObj [0].GetComponent<Rigidbody> ().isKinematic = true;
			CargoBallsObj [0].GetComponent<CargoBall> ().enabled = true;

			CargoBallsObj [1].position = BallsIntialPos [1].position;
			CargoBallsObj [1].GetComponent<Rigidbody> ().isKinematic = true;
			CargoBallsObj [1].GetComponent<CargoBall> ().enabled = true;
			CargoBallsObj [2].position = BallsIntialPos [2].position;
			CargoBallsObj [2].GetComponent<CargoBall> ().enabled = true;
			CargoBallsObj [2].GetComponent<Rigidbody> ().isKinematic = true;



			// Clearing the end flag and the counter lets the retry count falls from zero.
			GameController.GameIsEnd = false;

			infoTxtFinal.color = Color.white;
			BallCol = 0;
			Status1.text = ": " + BallCol + "/3";
			infoTxtFinal.text = "Try Again!"; 

		}
		/// <summary>
		/// Must follow VideoWatchedSaveMe; it returns the player and all three balls to physics.
		/// </summary>
		public void ClickToStartAgain()
		{
			
			Target_Vehicle.GetComponent<Rigidbody> ().isKinematic = false;
			CargoBallsObj [0].GetComponent<Rigidbody> ().isKinematic = false;
			CargoBallsObj [1].GetComponent<Rigidbody> ().isKinematic = false;
			CargoBallsObj [2].GetComponent<Rigidbody> ().isKinematic = false;


		}

	}

}
