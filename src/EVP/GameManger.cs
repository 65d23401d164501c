/*
 * Runs the in-scene driving session: it activates the chosen vehicle, shows speed and score each
 * frame, and drains a fuel timer whose bar is the X scale of fuel. When the timer drops below
 * zero, the static gameStop flag freezes the player's horizontal position, and adsTiming steps
 * through a timed advert sequence that ends by moving the refill panel on screen. FuelRefillBtn
 * then starts a fast refill that clears gameStop once the tank is full. OnEnable must find the
 * objects tagged Player and MainCamera before Start and Update use target and CamTarget.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace EVP
{
public class GameManger : MonoBehaviour
{

	public GameObject VehicleCamera;
	public GameObject IASMangr;
	public Text NosText;
	public GameObject[] CurVehicel;
	public GameObject AirportWalls;
	
	VehicleCameraController CamTarget;
	GameObject target;
	
	public Text SpeedTxt ;
	/// <summary>
	/// Remaining fuel in seconds of play; a value below zero sets gameStop. GameStartTime holds the
	/// full-tank value that the bar is scaled against.
	/// </summary>
	float GameTiming ;
	
	public RectTransform fuel;
	float GameStartTime;
	[SerializeField]
	private bool preClose;
	
	public GameObject quitPanel;
	public GameObject ControlsPanel;
	public GameObject OptionsPanel ;
	public static bool gameStop ;
	
	public GameObject MainPanel;
	public GameObject VehiclesPanel;
	
	public GameObject FuelRefillPanel;
	
	public GameObject FuelEmpty;
	public Text FuelEndsText;
	float adsTiming ;
	bool RefillShow;
	
	public GameObject ObjectPoliceSiren;
	bool siren;
	
	public GameObject BtnsInputControls ;
	string SpeedTEXT;
	public GameObject SirenBtn;
	
	public RawImage FinishedIAS;
	void OnEnable()
	{
		target = GameObject.FindWithTag ("Player");
		CamTarget = GameObject.FindWithTag ("MainCamera").GetComponent<VehicleCameraController> ();
	}
	// Use this for initialization
	void Start()
	{
		SpeedBooster.RollerStunt = false; 
		SpeedBooster.SpeedBoost =  false; 
		// Static, so a reload after the fuel ran out would otherwise start stopped.
		gameStop = false;

		
		// Only the vehicle whose object name equals SelectionMenu.SelectedVehicle is activated,
		// and the "T5" vehicle also hides the siren button.
		for(int a=0 ;a< CurVehicel.Length ; a++)
		{
			if(CurVehicel[a].name == SelectionMenu.SelectedVehicle )
			{
				CurVehicel[a].SetActive(true);
				if(CurVehicel[a].name == "T5")
				{
					print ("OtherCar");
					SirenBtn.SetActive(false);
					
					
				}
			}
		}
		
		StartCoroutine(SelfActivation());
		// Replaces any inspector value with the object tagged "Alaram". Because siren starts true,
		// the first PoliceSiren press turns the siren off.
		ObjectPoliceSiren = GameObject.FindGameObjectWithTag ("Alaram");
		AdmobAd.Instance().LoadInterstitialAd(true);
		AdmobAd.Instance().ShowInterstitialAd();
		siren =true;
		// The screen stays on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if(VehicleStandardInput.TiltControl )
			BtnsInputControls.SetActive(false);
		else		
			BtnsInputControls.SetActive(true);
		FuelRefillPanel.transform.localPosition = new Vector3 (0f,-450f,0f);
		
		FuelEmpty.SetActive(false);
		// Zero or negative stored fuel falls back to 45 seconds, so DynamicFuel 0 gives a 45 s
		// tank and a full bar.
		if(MenuManager.DynamicFuel <= 0 )
			GameTiming = 45f;
		else				
			GameTiming = MenuManager.DynamicFuel;
		GameStartTime = GameTiming ;
	}
	IEnumerator SelfActivation()
	{
		yield return new WaitForSeconds(10f);
		AirportWalls.SetActive(true);
		
	}
	// Update is called once per frame
	void Update()
	{
		NosText.text = PlayerPrefs.GetInt ("MyScore").ToString() ;
		
		FuelFunction ();
		
		// The cast applies to speed before the doubling, so -7.6 becomes -7 and then -14. The
		// minus sign is stripped below, which shows "14 Km/h" when reversing.
		SpeedTEXT = ((int)target.GetComponent<VehicleController> ().speed*2).ToString ()+ " Km/h";
		if(SpeedTEXT.Contains("-"))
		{
			SpeedTEXT = SpeedTEXT.Replace("-",string.Empty);
		}
		SpeedTxt.text =  SpeedTEXT;
		if(Input.GetKeyDown(KeyCode.Escape))		
		{	
			PreClosePanel();
		}
	}
	void FuelFunction()
	{
		// While running, the fuel drains one unit a second. While stopped, X and Z positions are
		// frozen and adsTiming counts up to drive the advert sequence.
		if(!gameStop )
		{
			target.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None ;
			GameTiming -= Time.deltaTime ;
		}
		else{
			target.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |  RigidbodyConstraints.FreezePositionZ ;
			
			adsTiming += Time.deltaTime ;
		}
		if(GameTiming < 0)
			gameStop = true;
		
		
		
		// Each window acts on every frame inside it. From 1 to 3 s the fuel-empty notice shows and
		// the main panels hide, from 3 to 5 s its text changes, from 5 to 6 s the interstitial is
		// shown, and from 6 to 7 s the refill panel comes on screen.
		if(adsTiming > 1 && adsTiming < 3)
		{
			AdmobAd.Instance().LoadInterstitialAd(true);
			FuelEmpty.SetActive(true);
			FuelEndsText.text = "Fuel Ends!";
			
			MainPanel.SetActive(false);
			VehiclesPanel.SetActive(false);
		}
		
		if(adsTiming > 3 && adsTiming <5)
		{
			FuelEndsText.text = "Loading Advert";
		}
		if(adsTiming > 5 && adsTiming <6)
		{
			AdmobAd.Instance().ShowInterstitialAd();
		}
		if(adsTiming > 6 && adsTiming <7)
		{
			FuelEmpty.SetActive(false);
			FuelRefillPanel.transform.localPosition = new Vector3 (0f,0f,0f);
		}
		
		
		
		// The refill adds 200 units a second until GameStartTime is reached, which FuelRefillBtn
		// sets to 120, so an empty tank fills in about 0.6 s. Only then do gameStop and adsTiming
		// reset.
		if(RefillShow)	
		{
			FuelRefillPanel.transform.localPosition = new Vector3 (0f,-450f,0f);
			GameTiming += (200f) * Time.deltaTime ;
			if(GameTiming >= GameStartTime ) 
			{
				RefillShow = false;
				gameStop=false;
				adsTiming = 0 ;
			}
		}
		
		// The bar width is the fuel fraction, so 60 of 120 gives an X scale of 0.5.
		fuel.localScale = new Vector3 ((GameTiming/(GameStartTime)) , 1 ,1 );
	}
	public void FuelRefillBtn()
	{
		IAS_Manager.Instance.ResetMainBanners ();
		IAS_Handler.hInstance.LoadTexture();
		if(GoogleAnalytics.instance )
		{
			GoogleAnalytics.instance.LogScreen("Refill");
			print ("Refill");
		}
		GameStartTime = 120 ;
		RefillShow = true;
		MainPanel.SetActive(true);
		VehiclesPanel.SetActive(true);
	}
	/// <summary>
	/// Toggles between the quit panel and the options and controls panels. Both Escape and
	/// BackToGame toggle it, and opening the quit panel also zeroes the player's velocity.
	/// </summary>
	void PreClosePanel()				
	{
		preClose = preClose ? false : true; 
		if(preClose)
		{
			target.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			quitPanel.SetActive(true) ;
			OptionsPanel.SetActive(false);
			ControlsPanel.SetActive(false);
			
		}
		else
		{
			quitPanel.SetActive(false);
			OptionsPanel.SetActive(true);
			ControlsPanel.SetActive(true);
		}
	}
	public void RestartTheGame()			
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void ResetTheCar()
	{
		target.GetComponent<VehicleController>().ResetVehicle();
	}
	
	public void BackToGame()
	{
		if(GoogleAnalytics.instance )
		{
			GoogleAnalytics.instance.LogScreen(" Quit No");
			print ("No");
		}
		
		PreClosePanel ();
		
	}
	public void QuitTheGame()			
	{
		if(GoogleAnalytics.instance )
		{
			GoogleAnalytics.instance.LogScreen("Quit Yes");
			print ("Yes");
		}
		
		Application.Quit();
	}	
	public void OpenUrl(string Url)
	{
		if(GoogleAnalytics.instance )
		{
			GoogleAnalytics.instance.LogScreen("Rate us");
			print ("Rate Us");
		}
		
		Application.OpenURL(Url);
	}
	public void RestCamera()
	{
		CamTarget.ChangeCamView();
	}
	
	public void RaceBrake(int Power)
	{
	}
	public void PoliceSiren()
	{
		siren = siren ? false : true ;
		if(siren)
		{
			ObjectPoliceSiren.SetActive(true);
			SirenBtn.GetComponent<Image>().color= Color.yellow;
		}
		if(!siren)
		{
			ObjectPoliceSiren.SetActive(false);
			SirenBtn.GetComponent<Image>().color= Color.white;
		}
	}
	public void LoadLevel(string LevelName)	
	{
		Application.LoadLevel (LevelName);
	}
}
}
