/*
 * Runs a timed checkpoint course like Level4Manager, stepping through Chkpnts on each
 * EnableNextPoint call and unlocking the parking pad at the second-to-last one. On completion it
 * hides the GUI, turns off the camera controller and zeroes the vehicle's maxDriveForce. The
 * 3-star grade needs no collision, while 2 and 1 stars depend on the timer alone. The rating is
 * written into StarsInfo[3] and StarsInfo[4] and sent to GameController.instance.LevelFinalInfo,
 * and the coroutine reports success a second later.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
namespace EVP
{
	
	public class Level5Manager : MonoBehaviour 
{
		
		private Text infoTxtFinal;
		private Text Status1;
		private GameObject Status2;
		private float Timer;
		private AudioClip otherClip ;
		private AudioSource audio;
	
		public Transform[] Chkpnts;
		private int CurChekPnt=0;
		
		public GameObject EndParkingPoint;
		
		public static Level5Manager Instance ;
		public GameObject Target_Vehicle;
		
		public string[] StarsInfo;
		
		
	// Use this for initialization
	
	
	 void Awake()
	{
		Instance = this;
	}
	
		
		void Start()
		{
		

		Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
		// Hides the second objective row; only the timer in Objective1Txt is updated by Update.
		Status2 = GameObject.Find("Objective2");
		
		Status2.SetActive(false);
		
		audio = GetComponent<AudioSource>();
		otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
		audio.clip = otherClip;
		Chkpnts[CurChekPnt].gameObject.SetActive(true);
		}
	
	
		void Update () 
	{
		// Timer stops once GameController.MissionSuccess is true, and the display keeps showing
		// that value rounded to one decimal, e.g. 12.46 shows as 12.5.
		if(GameController.MissionSuccess == false)
				Timer += Time.deltaTime;

			Status1.text = Math.Round(Timer,1).ToString();
	}
	
		
	
		public void EnableNextPoint()
	{
		audio.Play();
		
			if(CurChekPnt<Chkpnts.Length-2)
			{
			Chkpnts[CurChekPnt].gameObject.SetActive(false);	
			CurChekPnt+=1;				
			Chkpnts[CurChekPnt].gameObject.SetActive(true);	
			}
	
			else if(CurChekPnt<Chkpnts.Length-1 && CurChekPnt>0)
			{
				infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
				infoTxtFinal.color = Color.green;	
				infoTxtFinal.text = "Good Work! Go to the Parking pad!";
				
				EndParkingPoint.GetComponent<ParkingPointColor>().enabled = true;
				
			Chkpnts[CurChekPnt].gameObject.SetActive(false);	
			CurChekPnt+=1;		
			Chkpnts[CurChekPnt].gameObject.SetActive(true);
			}
			
			else
			{
			GameController.MissionSuccess = true;
			GameObject gameplayUI= GameObject.Find("GamePlayUI");
			
			infoTxtFinal.color = Color.yellow;	
			infoTxtFinal.text = "Misssion Completed!";
			
			EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
			
			gameplayUI.SetActive(false);
			
			GameObject.FindGameObjectWithTag( "MainCamera" ).GetComponent<VehicleCameraController>().enabled = false;
			// Sets the vehicle's maxDriveForce to zero before the coroutine freezes its Rigidbody
			// one second later.
			Target_Vehicle.GetComponent<VehicleController>().maxDriveForce = 0;
			
			StartCoroutine(MissionSuccess(1.0f));
			
				// Examples: 35 s with no collision gives 3 stars. 35 s with a collision, or 38 s
				// without one, gives 2, since the second test ignores collisions. 41 s gives 1.
				if(Timer<=36 && GameController.VehicleCol ==false)
						{
							StarsInfo[4] = "3";
						}
						else if(Timer<=40 )
						{
							StarsInfo[4] = "2";
						}						
						else
						{
							StarsInfo[4] = "1";
						}
			
						StarsInfo[3] = "Your Time : "+Timer;
			GameController.instance.LevelFinalInfo(StarsInfo);
			}
			
						
		}
		
		IEnumerator MissionSuccess (float time)
{
	yield return new WaitForSeconds(time);
	GameController.instance.MissionAchived();
	
	Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePosition;
}
		
		
    }
}
