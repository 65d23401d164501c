/*
 * Runs a free-drive scene with a choice of three vehicles. The static CurCar survives scene
 * reloads, and OnEnable activates Target_Vehicle[CurCar]. Each OnGUI button stores a new index and
 * reloads the current scene, so the new choice is activated.
 */
using UnityEngine; 
using UnityEngine.UI;

namespace EVP
{
	public class LevelFreeDriveManager : MonoBehaviour {
	
	private Text infoTxtFinal;
	private AudioClip otherClip ;
	private AudioSource audio;
	
	
	
	public static LevelFreeDriveManager Instance ;
    public GameObject []Target_Vehicle;
	
	
	public static  bool VehicleCol;
	
	private GameObject Objective1;
	private GameObject Objective2;
	private int ObjDestroyed;
	
	private int CurChekPnt =0;
	public Texture F1CarImag;
	public Texture EdyCarImag;
	public Texture TruckImag;
	
	public string[] StarsInfo;
	
	public static int CurCar;
	
	/// <summary>
	/// Screen size is read once when the component is created. The buttons sit at 70, 80 and 90
	/// percent of the width, e.g. 1344 px across on a 1920 px screen.
	/// </summary>
	private float sw = Screen.width;
private float sh = Screen.height;
	void OnEnable()
	{
		Target_Vehicle[CurCar].SetActive (true);
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
		
		 
		
		infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
		infoTxtFinal.text ="Expore the Whole Envoirnment!";
		
		Objective1 = GameObject.Find("Objective1");
		Objective2 = GameObject.Find("Objective2");
		
		// Hides both objective rows of the shared GUI.
		Objective1.SetActive(false);
		Objective2.SetActive(false);
		
			audio = GetComponent<AudioSource>();
		otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
		audio.clip = otherClip;
}
	
	// Update is called once per frame
	void Update () 
	{
		
	
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(sw* 0.7f,sh*0.08f,(sw*0.09f),(sw*0.05f)),"F1Car"))
		{
			CurCar =0;
			
			Application.LoadLevel(Application.loadedLevel);
		}
		if(GUI.Button(new Rect(sw* 0.8f,sh*0.08f,(sw*0.09f),(sw*0.05f)),"EdyCar"))
		{
			CurCar =1;
			Application.LoadLevel(Application.loadedLevel);
		}
		if(GUI.Button(new Rect(sw* 0.9f,sh*0.08f,(sw*0.09f),(sw*0.05f)),"Truck"))
		{
			CurCar =2;
			Application.LoadLevel(Application.loadedLevel);
		}
		
	}
}
}
