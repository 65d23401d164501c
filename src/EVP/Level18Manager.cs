/*
 * Runs a chase level where three tagged AI cars must be destroyed. Each destruction reported
 * through GangsCarColl lowers a remaining count from 3 and updates the HUD, and ChkFinalStats
 * decides at the end whether the run failed or earned stars. A win goes through EnableNextPoint,
 * which grades by the remaining count, hands StarsInfo to GameController and starts a coroutine
 * that hides the gameplay UI, freezes the player's Rigidbody and reports the win after a delay.
 * Static GameController flags are shared state: while GameIsEnd is set, Update keeps the AI cars
 * hidden. After a failure, VideoWatchedSaveMe repositions and parks every car, and
 * ClickToStartAgain must follow it to release them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace EVP
{
	public class Level18Manager : MonoBehaviour {



		Text infoTxtFinal, Status1;
		AudioClip otherClip;
		AudioSource audio;

		public GameObject EndParkingPoint;

        /// <summary>
        /// Assigned in Awake so other scripts can reach the active manager.
        /// </summary>
        public static Level18Manager Instance;

        public GameObject Target_Vehicle;

		public Transform OtherRacingCar;
		float Distance;

		public static bool VehicleCol;

		public GameObject Status2;

		GameObject ExtraGUI3, ExtraGUI1;

		private int MaxDistance;

		public string[] StarsInfo;

		/// <summary>
		/// Gangster cars still left; starts at 3 and is only ever lowered by GangsCarColl, so 3 at
		/// the end means none were destroyed.
		/// </summary>
		private int GangCar = 3;

		/// <summary>
		/// Filled in OnEnable from the "AiCar" tag; later code indexes entries 0 to 2, so at least
		/// three tagged cars must exist.
		/// </summary>
		GameObject[] AiCars;

		/// <summary>
		/// Reset spots used by VideoWatchedSaveMe: entries 0 to 2 take the AI cars in reverse order
		/// and entry 3 takes the player, so four are needed.
		/// </summary>
		public Transform[] FailedAiCarPos;
        // Use this for initialization

        void OnEnable()
        {
			// Detaching the AI cars and the GameManager object makes them root objects, so they no
			// longer move with or get deactivated by their former parent.
			AiCars=GameObject.FindGameObjectsWithTag("AiCar");

			foreach(GameObject go in AiCars)
				go.transform.parent=null;

			GameObject.FindGameObjectWithTag ("GameManager").transform.parent = null;

        }
        void Awake()
        {

            Instance = this;
        }

        void Start()
        {

            MaxDistance = (int) Distance;
			infoTxtFinal = GameObject.Find ("MainInfoTxt").GetComponent<Text> ();
			// The current level number picks the objective text; any other level keeps the text
			// already in the scene.
			if(GameController.CurLevleName==7)
			infoTxtFinal.text = "Destroy Gansters!";
			if(GameController.CurLevleName==16)
				infoTxtFinal.text = "Through Gangsters in water!";

			Status1 = GameObject.Find ("Objective1Txt").GetComponent<Text> ();
			// Shows the cars remaining, starting full.
			Status1.text = " 3/3";


			ExtraGUI3 = GameObject.Find ("ExtraGUI3");

			ExtraGUI1 = GameObject.Find ("ExtraGUI1");
			ExtraGUI1.GetComponent<Text> ().text = "Gangsters left :";

			ExtraGUI3.SetActive (false);

			Status2 = GameObject.Find ("Objective2");

			Status2.SetActive (false);

			audio = GetComponent<AudioSource>();
			otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
			audio.clip = otherClip;

		}





        // Update is called once per frame
        void Update()
        {

			// Runs every frame, so cars reactivated elsewhere are hidden again until GameIsEnd is
			// cleared, which is why VideoWatchedSaveMe clears it.
			if (GameController.GameIsEnd) {
				AiCars [0].SetActive (false);
				AiCars [1].SetActive (false);
				AiCars [2].SetActive (false);
			}

        }

		public void GangsCarColl()
		{
			// Hits after the game has ended are ignored, so the count stays as it was at the end.
			if (!GameController.GameIsEnd) {
				GangCar--;
				if (GangCar > 2) {
					EnableNextPoint ();
				}
				// Destroying the last car finishes the mission at once; for example, the third hit
				// takes the count from 1 to 0 and grades 3 stars.
				if (GangCar == 0)
					EnableNextPoint ();

				Status1.text = GangCar + "/3";
			}

		}
			
		/// <summary>
		/// Called at the end of the chase: it hides every AI car, fails the mission if none were
		/// destroyed, and otherwise grades the run through EnableNextPoint.
		/// </summary>
		public void ChkFinalStats()
		{
			foreach (GameObject go in AiCars)
				go.SetActive (false);
			if (GangCar == 3) {
				infoTxtFinal.color = Color.red;
				infoTxtFinal.text = "Mission Failed!"; 
				GameController.GameIsEnd = true;
				GameController.instance.MissionFailedFunc ();
			}
			if (GangCar < 3) {
				EnableNextPoint ();
			}




		}



		/// <summary>
		/// Grades and ends the mission. The remaining count maps to stars as 0 → 3, 1 → 2 and
		/// anything else → 1, which equals the number destroyed for counts 0 to 2.
		/// </summary>
		public void EnableNextPoint()
		{
				audio.Play ();
		GameController.MissionSuccess = true;
		infoTxtFinal.color = Color.yellow;

				infoTxtFinal.text = "Misssion Completed!";

		// The coroutine's first step runs before this call returns, but its wait means
		// MissionAchived is reached only a second later, after the grading below has gone to
		// LevelFinalInfo.
		StartCoroutine (MissionSuccess (1f));


			if (GangCar == 0 )
			{
				StarsInfo [4] = "3";

			}
			else if (GangCar == 1 )
			{
				StarsInfo [4] = "2";

			}
			else 
			{
				StarsInfo [4] = "1";
			}
			// Index 3 holds the summary line and index 4 the rating, so StarsInfo needs at least
			// five entries; for example, one car left gives "Gangsters Destroyed : 2".
			StarsInfo [3] = "Gangsters Destroyed : " +  StarsInfo [4];



			GameController.instance.LevelFinalInfo (StarsInfo);
			//1Star = 1Gangster destoyed 
			//2Star = 2Gangster destoyed 
			//3Star = 3Gangster destoyed 

		}

		public void FinalMessage()
		{

			infoTxtFinal.color = Color.green;
			infoTxtFinal.text = "No one can defeat you! Go to the Parking pad!"; 	


		}

		/// <summary>
		/// Hides the gameplay UI and locks every position and rotation axis of the player's
		/// Rigidbody, then waits the given seconds before reporting the win.
		/// </summary>
		IEnumerator MissionSuccess(float time)
		{
			GameObject InGameUIPanel = GameObject.Find ("GamePlayUI");
			InGameUIPanel.SetActive (false);

            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

			yield return new WaitForSeconds(time);
			GameController.instance.MissionAchived ();

		}






		/// <summary>
		/// Revives the chase after a failure: it reactivates the three cars, clears GameIsEnd so
		/// Update stops hiding them, puts each car and the player on its FailedAiCarPos spot, and
		/// parks them all with AI off and kinematic bodies until ClickToStartAgain.
		/// </summary>
		public void VideoWatchedSaveMe()
		{
			AiCars [0].SetActive (true);
			AiCars [1].SetActive (true);
			AiCars [2].SetActive (true);
			GameController.GameIsEnd = false;
			// Waypoint progress is set to match the reset spot; all three cars get the same
			// values.
			AiCars [0].GetComponent<SAICSmartAICar> ().currentWaypoint = 6;
			AiCars [0].GetComponent<SAICSmartAICar> ().totalWaypointPassed = 5;
			AiCars [0].transform.position = FailedAiCarPos [2].position;
			AiCars [0].transform.rotation = FailedAiCarPos [2].rotation;
			AiCars [0].GetComponent<SAICSmartAICar> ().enabled=false;
			AiCars [0].GetComponent<Rigidbody> ().isKinematic = true;

			AiCars [1].GetComponent<SAICSmartAICar> ().currentWaypoint = 6;
			AiCars [1].GetComponent<SAICSmartAICar> ().totalWaypointPassed = 5;
			AiCars [1].transform.position = FailedAiCarPos [1].position;
			AiCars [1].transform.rotation = FailedAiCarPos [1].rotation;
			AiCars [1].GetComponent<SAICSmartAICar> ().enabled=false;
			AiCars [1].GetComponent<Rigidbody> ().isKinematic = true;

			AiCars [2].GetComponent<SAICSmartAICar> ().currentWaypoint = 6;
			AiCars [2].GetComponent<SAICSmartAICar> ().totalWaypointPassed = 5;
			AiCars [2].transform.position = FailedAiCarPos [0].position;
			AiCars [2].transform.rotation = FailedAiCarPos [0].rotation;
			AiCars [2].GetComponent<SAICSmartAICar> ().enabled=false;
			AiCars [2].GetComponent<Rigidbody> ().isKinematic = true;

			Target_Vehicle.GetComponent<Rigidbody> ().isKinematic = true;
			Target_Vehicle.transform.position = FailedAiCarPos [3].position;
			Target_Vehicle.transform.rotation = FailedAiCarPos [3].rotation;
				MaxDistance = 0;
			infoTxtFinal.color = Color.white;
			infoTxtFinal.text = "Follow the Car Again!"; 

		}
		/// <summary>
		/// Second step of the revive: it re-enables the AI, clears every Rigidbody constraint and
		/// hands the bodies back to physics.
		/// </summary>
		public void ClickToStartAgain()
		{
			AiCars [0].GetComponent<SAICSmartAICar> ().enabled=true;
			AiCars [0].GetComponent<Rigidbody> ().constraints =  RigidbodyConstraints.None;

			AiCars [0].GetComponent<Rigidbody> ().isKinematic = false;

			AiCars [1].GetComponent<Rigidbody> ().constraints =  RigidbodyConstraints.None;
			AiCars [1].GetComponent<SAICSmartAICar> ().enabled=true;
			AiCars [1].GetComponent<Rigidbody> ().isKinematic = false;

			AiCars [2].GetComponent<Rigidbody> ().constraints =  RigidbodyConstraints.None;
			AiCars [2].GetComponent<SAICSmartAICar> ().enabled=true;
			AiCars [2].GetComponent<Rigidbody> ().isKinematic = false;
			Target_Vehicle.GetComponent<Rigidbody> ().isKinematic = false;

		}




	}

}
