/*
 * Runs a cargo level in which the player drives through a chain of checkpoints, can collect two
 * stars, and finishes at the last point. EnableNextPoint is called at each checkpoint and advances
 * through Chkpnts, while StartCollection counts stars. Update holds the vehicle kinematic whenever
 * GameController.GameIsEnd is set. As a result, VideoWatchedSaveMe, which resets the cargo and
 * clears that flag, also frees the vehicle on the next frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace EVP
{
public class Level12Manager : MonoBehaviour {
	
	public GameObject CargoObject;
	public Transform IntialPosition;
	
	Text infoTxtFinal;
	Text Status1;
	
	float Timer =0;
	
	AudioClip otherClip;
	AudioSource audio;
	
	public GameObject EndParkingPoint;
	public static Level12Manager Instance;
	
	public GameObject Target_Vehicle;
	
	public static bool VehicleCol;
	public GameObject Status2;
	GameObject ExtraGUI3;
	GameObject ExtraGUI1;
	int stars=0;
	public Transform[] Chkpnts;
	int CurChekPnt =0;
	
	public string[] StarsInfo;
	void Awake()
	{
		Instance=this;
	}
	void Start () {
		
		
		infoTxtFinal =  GameObject.Find("MainInfoTxt").GetComponent<Text>();
		
		
		Status1 =  GameObject.Find("Objective1Txt").GetComponent<Text>();
		Status1.text = ": 0/2";
		ExtraGUI3 =GameObject.Find("ExtraGUI3");
		ExtraGUI1 = GameObject.Find("ExtraGUI1");
		ExtraGUI1.GetComponent<Text>().text = "Stars";
		ExtraGUI3.SetActive(false);
		
		Status2 =  GameObject.Find("Objective2");
		Status2.SetActive(false);
		
		Chkpnts[CurChekPnt].gameObject.SetActive(true);
		audio = GetComponent<AudioSource> ();
		otherClip = Resources.Load ("Audio/PointCollect")as AudioClip;
		audio.clip = otherClip;
	}

	// Update is called once per frame
	void Update () {
		
		if(GameController.GameIsEnd)
			Target_Vehicle.GetComponent<Rigidbody>().isKinematic = true;
		else
			Target_Vehicle.GetComponent<Rigidbody>().isKinematic =false;
	}
	
	public void EnableNextPoint()
	{
		audio.Play();
		
		// With three checkpoints, reaching index 0 shows the next point, index 1 enables the
		// parking point and shows the last point, and index 2 completes the mission. With fewer
		// than three checkpoints, the middle branch never runs.
		if(CurChekPnt < (Chkpnts.Length -2) )
		{
			Chkpnts[CurChekPnt].gameObject.SetActive(false);
			CurChekPnt++;
			Chkpnts[CurChekPnt].gameObject.SetActive(true);
			
		}
			
		else if((CurChekPnt < (Chkpnts.Length -1) ) && CurChekPnt>0 )
		{
			infoTxtFinal =  GameObject.Find("MainInfoTxt").GetComponent<Text>();
			infoTxtFinal.color = Color.green;
			infoTxtFinal.text = "Good Work! Go to the Parking pad!";
			
			EndParkingPoint.GetComponent<ParkingPointColor>().enabled=true;
			
			Chkpnts[CurChekPnt].gameObject.SetActive(false);
			CurChekPnt++;
			Chkpnts[CurChekPnt].gameObject.SetActive(true);
			
			
		}		
		else
		{
			GameController.MissionSuccess = true;
		
			GameObject InGameUIPanel = GameObject.Find("GamePlayUI") ;
			
			
			
			infoTxtFinal.color = Color.yellow;
			infoTxtFinal.text = "Misssion Completed!";
			
			Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			
			EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
			
			InGameUIPanel.SetActive(false);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<VehicleCameraController>().enabled= false;	
			StartCoroutine(MissionSuccess(1));
			
			
			// Both stars give "3", one star gives "2", and none gives "1". The count also goes
			// into StarsInfo[3].
			if(stars == 2)
				StarsInfo[4] = "3";
			else if(stars == 1)
				StarsInfo[4] = "2";
			else
				StarsInfo[4] = "1";
				
				
			StarsInfo[3] = "Stars Collected : "+stars;
			
			GameController.instance.LevelFinalInfo(StarsInfo);
		}
	}
	
	public void StartCollection()
	{
		stars++;
		Status1.text = ": "+stars + "/2";
		if(stars == 2)
		{
			infoTxtFinal.color = Color.green;
			infoTxtFinal.text = "Good Work! Go to the Parking pad!";
			
		}
	}
	
	IEnumerator MissionSuccess(float time)
	{
		yield return new WaitForSeconds(time);
		GameController.instance.MissionAchived();
	}
	
	public void VideoWatchedSaveMe()
	{
		// Only the cargo is moved back to its starting pose; the vehicle stays where it is.
		this.CargoObject.transform.position = IntialPosition.position;
		
		GameController.GameIsEnd = false;
		
		
		infoTxtFinal.color =Color.white;
		infoTxtFinal.text = "Try Again!";
	}
	public void ClickToStartAgain()
	{
		Target_Vehicle.GetComponent<Rigidbody>().isKinematic =false;
	}
}
}
