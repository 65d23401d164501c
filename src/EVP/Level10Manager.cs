/*
 * Drives a level in which the player destroys six objects and then parks. ObjectSDestruction
 * counts each destruction into stars and updates the counter text. EnableNextPoint ends the
 * mission: it freezes the vehicle, hides the gameplay UI, writes a rating into StarsInfo and
 * reports it to GameController, then calls MissionAchived one second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace EVP
{
public class Level10Manager : MonoBehaviour {
	

	
	Text infoTxtFinal;
	Text Status1;
	float Timer = 0;
	AudioClip otherClip;
	AudioSource audio;
	
	
	public GameObject EndParkingPoint;
	public static Level10Manager Instance;
	
	public GameObject Target_Vehicle;
	public static bool VehicleCol;
	GameObject Status2;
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
		
		
		// GameObject.Find only returns active objects, so these UI objects must be active when
		// Start runs.
		infoTxtFinal =  GameObject.Find("MainInfoTxt").GetComponent<Text>();
		infoTxtFinal.text = "Destroy the Obejcts and Park the Truck";
		
		
		Status1 =  GameObject.Find("Objective1Txt").GetComponent<Text>();
		Status1.text = ": 0/6";
		ExtraGUI3 =GameObject.Find("ExtraGUI3");
		ExtraGUI1 = GameObject.Find("ExtraGUI1");
		ExtraGUI1.GetComponent<Text>().text = "Objects Destroyed";
		ExtraGUI3.SetActive(false);
		
		Status2 =  GameObject.Find("Objective2");
		
		Status2.SetActive(false);
		
		// Shows the first checkpoint, so Chkpnts must not be empty.
		Chkpnts[CurChekPnt].gameObject.SetActive(true);
		
		audio = GetComponent<AudioSource> ();
		otherClip = Resources.Load ("Audio/PointCollect")as AudioClip;
		audio.clip = otherClip;
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	public void EnableNextPoint()
	{
		audio.Play();
		GameController.MissionSuccess = true;
		
		GameObject InGameUIPanel = GameObject.Find("GamePlayUI") ;
			
			infoTxtFinal.color = Color.yellow;
			infoTxtFinal.text = "Misssion Completed!";
			
			Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			
			EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
			
			InGameUIPanel.SetActive(false);
			
			StartCoroutine(MissionSuccess(1));
			
			
			// The rating depends on objects destroyed: 6 gives "3", 5 gives "2", and 4 or fewer
			// gives "1". StarsInfo needs at least five entries.
			if(stars == 6)
				StarsInfo[4] = "3";
			else if(stars <= 4)
				StarsInfo[4] = "1";
			else
				StarsInfo[4] = "2";
				
				
			StarsInfo[3] = "Objects Destroyed : "+stars;
			
			GameController.instance.LevelFinalInfo(StarsInfo);
		
	}
	public void ObjectSDestruction()
	{
		stars++;
		Status1.text = ": "+stars + "/6";
		if(stars == 6)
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
}
}
