/*
 * Runs a timed checkpoint course: the timer climbs every frame until GameController.MissionSuccess
 * is set, and each EnableNextPoint call hides the current checkpoint and shows the next. At the
 * second-to-last checkpoint the main message points to the parking pad and its ParkingPointColor
 * is enabled. The call after the last checkpoint ends the mission, rates the run from the time and
 * GameController.VehicleCol, and hands StarsInfo to GameController.instance.LevelFinalInfo. One
 * second later the MissionSuccess coroutine reports success and freezes the vehicle's Rigidbody.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

namespace EVP
{
	
	public class Level4Manager : MonoBehaviour 
{
		private Text infoTxtFinal;
		private Text Status1;
		private float Timer;
		private AudioClip otherClip ;
		private AudioSource audio;
		
		public Transform[] Chkpnts;
		private int CurChekPnt=0;
		
		public GameObject EndParkingPoint;
		
		/// <summary>
		/// Set in Awake, so it refers to the most recently awakened manager.
		/// </summary>
		public static Level4Manager Instance ;
		public GameObject Target_Vehicle;
		
		public string[] StarsInfo;
		 void Awake()
		{
			Instance = this;
		}
		
		void Start()
		{
		
			GameObject.Find("Objective2txt").GetComponent<Text>().text = "Border Not touched";
			Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
			audio = GetComponent<AudioSource>();
			otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
			audio.clip = otherClip;
			// Shows the first checkpoint; later ones are shown one at a time by EnableNextPoint.
			Chkpnts[CurChekPnt].gameObject.SetActive(true);
		}
	
	
		void Update () 
	{
		if(GameController.MissionSuccess == false)
				Timer += Time.deltaTime;

			Status1.text = Math.Round(Timer,1).ToString();
	}
	
		public void EnableNextPoint()
	{
		audio.Play();
		
			// With four checkpoints, calls at index 0 and 1 advance to 2. The call at 2 takes the
			// parking branch and advances to 3, and the call at 3 completes the mission.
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
			
			StartCoroutine(MissionSuccess(1.0f));
			
			
GameObject.FindGameObjectWithTag( "MainCamera" ).GetComponent<VehicleCameraController>().enabled = false;
			
			
						// Exactly 35 seconds with no collision still gives 3 stars; 40 seconds
						// with a collision falls to 1.
						if(Timer<=35 && GameController.VehicleCol ==false)
						{
							StarsInfo[4] = "3";
						}
						else if((Timer<=35 && GameController.VehicleCol == true)||( Timer >= 35 && GameController.VehicleCol ==false))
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
