/*
 * Runs a chase in which the player's vehicle must stay within 30 units of OtherRacingCar. Once
 * ChckntChkDistance(true) turns tracking on, Update measures the gap each frame, shows it with a
 * color warning and keeps the largest whole-number gap. Past 30 it fails the mission by setting
 * GameController.GameIsEnd, which stops the tracking. EnableNextPoint completes the mission and
 * rates it from that largest gap. VideoWatchedSaveMe moves both cars to their restart points and
 * holds them kinematic, and ClickToStartAgain then releases them and resumes tracking.
 */
using UnityEngine; 
using System.Collections;
using UnityEngine.UI;

namespace EVP
{
	public class Level6Manager : MonoBehaviour {

	private bool CheckDistance;
	
	private Text infoTxtFinal;
	private Text Status1;
	
	private float Timer;
	private AudioClip otherClip ;
	private AudioSource audio;
	
	public GameObject EndParkingPoint;
	
	public static Level6Manager Instance ;
    public GameObject Target_Vehicle;
	public Transform OtherRacingCar;
	
	public Transform Taget_VehicleNewPos;
	public Transform OtherRacingCarNewPos;
	
	
	
	
	private float Distance;
	
	public static  bool VehicleCol;
	
	public Text Status2;
	
	private GameObject ExtraGUI3;
	private GameObject ExtraGUI1;
	private int MaxDistance;
	
	private int CurChekPnt =0;
	
	public string[] StarsInfo;
	
	 void OnEnable()
	{
		// The GameManager-tagged object and the vehicle are both detached to the scene root, so
		// their transforms no longer follow a parent.
		GameObject.FindGameObjectWithTag("GameManager").transform.parent =null;
		Target_Vehicle.transform.parent =null;
	}

	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
		// Distance is still its default of zero here, so the recorded maximum starts at 0.
		MaxDistance =(int) Distance;
		infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
		infoTxtFinal.text ="Follow the Car!";
		
		
		
		 Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
		
		Status1.text =" --";
		
		ExtraGUI3 = GameObject.Find("ExtraGUI3");
		ExtraGUI1 = GameObject.Find("ExtraGUI1");
		
		ExtraGUI1.GetComponent<Text>().text = "Distance :";
		
		ExtraGUI3.SetActive(false);
		
		Status2 = GameObject.Find("Objective2txt").GetComponent<Text>();
		Status2.text = "MAX Distance : --";
		
			audio = GetComponent<AudioSource>();
		otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
		audio.clip = otherClip;
}
	
	// Update is called once per frame
	void Update () 
	{
		if(CheckDistance && !GameController.GameIsEnd)
		{
				Distance =Vector3.Distance(Target_Vehicle.transform.position ,OtherRacingCar.position );
			
			// MaxDistance stores the truncated gap, so any larger gap rewrites it: a gap of 20.7
			// stores 20.
			if(MaxDistance < Distance)
			{
				MaxDistance =(int)Distance;
				Status2.text =  "MAX Distance : "+MaxDistance;
			}
			
			 Status1.text = ((int)Distance).ToString();
			// Color bands are white up to 22, yellow above 22 and below 27, and red from 27. Above
			// 30 the mission also fails, e.g. 31.2 turns red and ends the chase.
			if(Distance >22)
			{
				if(Distance<27)
				{
					Status1.color = Color.yellow;
				}
				else
				{
					 Status1.color = Color.red;
				
				}
			if(Distance > 30)
			{
				GameController.instance.MissionFailedFunc();
				infoTxtFinal.text = "Misssion Failed!";
				infoTxtFinal.color = Color.red;	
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
		
			// Completion does not check GameIsEnd or CheckDistance; it sets MissionSuccess,
			// freezes the vehicle immediately and hides the GUI.
			GameController.MissionSuccess = true;
			GameObject gameplayUI= GameObject.Find("GamePlayUI");
			
			 infoTxtFinal.color = Color.yellow;	
			 infoTxtFinal.text = "Misssion Completed!";
			
			Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePosition;
			 	
				gameplayUI.SetActive(false);
			
			StartCoroutine(MissionSuccess(1.0f));
	
	
	
				// A MaxDistance of 18 gives 3 stars, 25 gives 2 and 29 gives 1.
				if(MaxDistance <=20)
				{
					StarsInfo[4] = "3";
				}
				else if(MaxDistance <=28)
				{
					StarsInfo[4] = "2";
				}						
				else
				{
					StarsInfo[4] = "1";
				}
			
	
				StarsInfo[3] = "Max Distance : "+MaxDistance.ToString();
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
	
	 IEnumerator MissionSuccess (float time)
{
	yield return new WaitForSeconds(time);
	GameController.instance.MissionAchived();
}
public void VideoWatchedSaveMe()
{
		Target_Vehicle.transform.position = Taget_VehicleNewPos.position;
		Target_Vehicle.transform.rotation = Taget_VehicleNewPos.rotation;
		
		OtherRacingCar.transform.position = OtherRacingCarNewPos.position;
		OtherRacingCar.transform.rotation = OtherRacingCarNewPos.rotation;
	
		Target_Vehicle.GetComponent<Rigidbody>().isKinematic = true;	
		// The AI car is set to waypoint 2 and disabled; ClickToStartAgain re-enables it and clears
		// its Rigidbody constraints.
		OtherRacingCar.GetComponent<SAICSmartAICar>().currentWaypoint =2;
		OtherRacingCar.GetComponent<SAICSmartAICar>().enabled=false;
		OtherRacingCar.GetComponent<Rigidbody>().isKinematic = true;
		// Resetting the maximum and GameIsEnd lets the rating start over, and lets Update measure
		// again once CheckDistance is true.
		MaxDistance =0;
		
		GameController.GameIsEnd = false;
		
	infoTxtFinal.color = Color.white;	
	infoTxtFinal.text = "Follow the Car Again!";
}
public void ClickToStartAgain()
{
	CheckDistance = true;
	OtherRacingCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	Target_Vehicle.GetComponent<Rigidbody>().isKinematic = false;
	OtherRacingCar.GetComponent<SAICSmartAICar>().enabled=true;
	OtherRacingCar.GetComponent<Rigidbody>().isKinematic = false;
}
}
}
