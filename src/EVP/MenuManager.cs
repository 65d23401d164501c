/*
 * Drives the main menu: Start sets up ads, analytics, screen sleep and panels, and Update shows
 * the controls panel instead of the main panel while MobileControlsScreen is set. Escape and
 * BackToMain go through PreClosePanel, which first leaves the controls screen and otherwise
 * toggles the quit panel. MobileControls stores the tilt choice and loads the scene named Level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EVP
{
	public class MenuManager : MonoBehaviour 
{
		
	public GameObject LoadingScreen;

	 bool PreClose;
	public GameObject quitPanel;
	
	public static float DynamicFuel;
	
		public GameObject GameControls;
		public GameObject mainpanel;
		bool MobileControlsScreen;
	
	public AudioClip impact;
	private AudioSource audio; 
	
	// Use this for initialization
	void Start () 
	{
		AdColony.Configure("1.0.3","YOUR_ADCOLONY_APP_ID","YOUR_ADCOLONY_ZONE_ID") ;
		
		audio = GetComponent<AudioSource>();
		
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Menu");
			print("Menu");
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		quitPanel.SetActive(false);
		// Resets the shared static DynamicFuel to 30 every time the menu starts.
		DynamicFuel = 30.0f;
		
		GameControls.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	if(MobileControlsScreen)
	{
			GameControls.SetActive(true);
			mainpanel.SetActive(false);
		}
	else
		GameControls.SetActive(false);
			if(Input.GetKeyDown(KeyCode.Escape))
	{
		
	PreClosePanel();
	}
	}
	
	
	 void PreClosePanel()
{
	
		if(MobileControlsScreen)
		{
			MobileControlsScreen =false;
		mainpanel.SetActive(true);
		}
			else
			{
			// PreClose flips on each call outside the controls screen, so pressing Escape twice
			// opens and then closes the quit panel.
			PreClose = !PreClose;
			if(PreClose ==true)
			{
				quitPanel.SetActive(true);
				
		}
		else
		{
			quitPanel.SetActive(false);
		}
	}
		
}
	
	 public void LoadLevel(string LevelName)
{
		// Tilt is cleared before loading any named level; only MobileControls sets it to the
		// player's choice.
		VehicleStandardInput.TiltControl = false;
   Application.LoadLevel(LevelName);
   audio.PlayOneShot(impact,0.7f);
LoadingScreen.SetActive(true);
}
	
	 public void BackToMain()
{
	PreClosePanel();
	
	if(GoogleAnalytics.instance)
	{
		GoogleAnalytics.instance.LogScreen("Quit No");
		print("Quit No");
	}
}
	public void ExitTheGame()
{
	
	if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Quit Yes");
			print("Yes");
		}
	Application.Quit();
	}	
	
	 public void OpenUrl(string Url)
	{
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Rate Us");
			print("Rate Us");
		}
	Application.OpenURL(Url);	
	}
	
	// The play button: opens the controls screen, where MobileControls is chosen.
	public void ShowControls()
	{
		MobileControlsScreen = true;
	}
	
	public void MobileControls(bool tilt)
	{
		VehicleStandardInput.TiltControl = tilt;
		 Application.LoadLevel("Level");
	}
	
}
}
