/*
 * Runs a chase level in which the player must stay near the moving HeliCopter Transform. Once
 * ChckntChkDistance(true) has been called, and while the game has not ended, Update measures the
 * distance each frame, colours the readout, tracks the largest whole distance reached, and fails
 * the mission beyond 30 units. EnableNextPoint finishes the mission and rates it from that
 * maximum. After a failure, VideoWatchedSaveMe and then ClickToStartAgain restore the chase.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace EVP
{
	public class Level11Manager : MonoBehaviour
	{
		bool CheckDistance;
		Text infoTxtFinal;
		Text Status1;
		float Timer =0;
		
		AudioClip otherClip;
		AudioSource audio;
		
		public GameObject EndParkingPoint;
		public static Level11Manager Instance;
		
		public GameObject Target_Vehicle; 
		public Transform HeliCopter ; 
		public Transform  Taget_VehicleNewPos ; 
		public Transform OtherRacingCarNewPos ; 
		
		float Distance;
		public static bool VehicleCol;
		public Text Status2;
		
		GameObject ExtraGUI3;
		GameObject ExtraGUI1;
		
		int MaxDistance ;
		int CurChekPnt = 0;
		
		public string[] StarsInfo;
		void Awake()
		{
			Instance = this;
		}
		void Start()
		{ 
			// Distance is still 0 here, so the maximum starts at 0.
			MaxDistance = (int)Distance ;
			
			infoTxtFinal = GameObject.Find ("MainInfoTxt").GetComponent<Text> ();
	
			Status1 = GameObject.Find ("Objective1Txt").GetComponent<Text> ();
			Status1.text = " --";
			
			ExtraGUI3 = GameObject.Find ("ExtraGUI3");
			ExtraGUI1 = GameObject.Find ("ExtraGUI1");
			ExtraGUI1.GetComponent<Text> ().text = "Distance";
			ExtraGUI3.SetActive (false);
			
			Status2 = GameObject.Find ("Objective2txt").GetComponent<Text> ();
			Status2.text = "MAX Distance : --";

			audio = GetComponent<AudioSource> ();
			otherClip = Resources.Load ("Audio/PointCollect")as AudioClip;
			audio.clip = otherClip;
		}
		void Update()
		{
			if(CheckDistance && !GameController.GameIsEnd)
			{
				Distance =  Vector3.Distance( Target_Vehicle.transform.position , HeliCopter.position);
				
				// The maximum is kept as a truncated int, so a distance of 12.7 stores 12.
				if(MaxDistance < Distance )
				{
					MaxDistance = (int)Distance ;
					Status2.text = "MAX Distance : "+MaxDistance ;
				}
				
				Debug.Log(Distance);
				
				Status1.text = Math.Round (Distance, 0).ToString ();
				
				// The readout is white up to 22, yellow above 22 and under 27, and red at 27 or
				// more. Above 30 the mission fails, and setting GameIsEnd stops further checks.
				if(Distance > 22)
				{
					if(Distance < 27)
						Status1.color = Color.yellow;
					else
						Status1.color = Color.red;
						
					if(Distance > 30)
					{
						GameController.instance.MissionFailedFunc();
						GameController.GameIsEnd = true;
					}
							
				}
				else
					Status1.color = Color.white;
			}
		}
		public void ChckntChkDistance(bool check)
		{
			CheckDistance = check;
		}
		public void EnableNextPoint()
		{
			audio.Play();
			GameController.MissionSuccess = true;
		
			GameObject InGameUIPanel = GameObject.Find("GamePlayUI") ;
			
			
			
			infoTxtFinal.color =Color.yellow;
			infoTxtFinal.text = "Misssion Completed!";
			
			Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			
			InGameUIPanel.SetActive(false);
			
			StartCoroutine(MissionSuccess(1));
			
			
			// A lower maximum distance gives a higher rating: 8 or less gives "3", 9 to 14 gives
			// "2", and above 14 gives "1". A maximum of 12 gives "2".
			if(MaxDistance <= 8)
				StarsInfo[4] = "3";
			else if(MaxDistance <= 14)
				StarsInfo[4] = "2";
			else
				StarsInfo[4] = "1";
				
				
			StarsInfo[3] = "Max Distance : "+MaxDistance;
			
			GameController.instance.LevelFinalInfo(StarsInfo);
			
		}
		
		public void FinalMessage()
		{
			if(!GameController.GameIsEnd)
			{
				infoTxtFinal.color = Color.green;
				infoTxtFinal.text = "No one can defeat you! Go to the Parking pad!";
			}
			
			
		}
		
		IEnumerator MissionSuccess(float time)
		{
			yield return new WaitForSeconds(time);
			GameController.instance.MissionAchived();
		}
		
		public void VideoWatchedSaveMe()
		{
			// Moves the player to the restart pose and holds it kinematic until ClickToStartAgain.
			// SendMessage calls DestroyMeOnGameFail by name on the target's components.
			Target_Vehicle.transform.position = Taget_VehicleNewPos.position;
			Target_Vehicle.transform.rotation = Taget_VehicleNewPos.rotation;
			Target_Vehicle.GetComponent<Rigidbody>().isKinematic = true;
			HeliCopter.SendMessage("DestroyMeOnGameFail" ,OtherRacingCarNewPos );
			
			
			// Clearing GameIsEnd and the maximum lets Update resume tracking from zero.
			GameController.GameIsEnd = false;
			
			
			MaxDistance = 0;
			
			
			
			infoTxtFinal.color =Color.white;
			infoTxtFinal.text = "Follow the Car Again!";
		}
		public void ClickToStartAgain()
		{
			HeliCopter.SendMessage("RestartAfterLevelFail" , OtherRacingCarNewPos);
			Target_Vehicle.GetComponent<Rigidbody>().isKinematic =false;
		}
		
	
}
}
