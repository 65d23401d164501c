/*
 * Runs one level: Awake builds the level prefab chosen by the static CurLevleName and fills the
 * loading screen from statics set before the scene loads, Start sets up audio, ads and panels, and
 * HideLoading begins play by activating the GameManager object that Awake disabled. During play
 * Update shows the speed, and Escape or the pause button freeze time and swap the audio mix.
 * MissionFailedFunc or MissionAchived may show an interstitial before revealing an end panel.
 * LevelFinalInfo stores star ratings in PlayerPrefs under "Level" plus the level number, and the
 * rewarded-video path can raise a one-star rating or revive the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace EVP
{
    public class GameController : MonoBehaviour
    {

        Text Txt_AdColony;		// Text field to show in game info texts
        Text Txt_MoneyInBank;

        public GameObject FailedHomeBtn;
        public GameObject VideoWatchNxtBtn;
        public GameObject WatchVideoBtn;

        int Int_CurrentMoney;
        Text playersMoney;
        bool NosPopUp = false;
        public int[] prices;
        int i;
        public GameObject[] Vehicle;
        public GameObject BuyNowBtn;

        string CurRatingStars;
        
        public GameObject FailRestGame;

        AudioClip otherClipPass;
        AudioClip otherClipFails;

        AudioSource audiosrc;

        GameObject MainGameController;

        public Text LevelName;

        public static bool VehicleCol;		// Check if vehicle has Crashed or not.
        /// <summary>
        /// Static, so it survives scene loads. Awake treats 0 as unset and uses 10 instead. The
        /// value builds both the level prefab path and the PlayerPrefs rating keys.
        /// </summary>
        public static int CurLevleName = 0;

        public Text[] LevelFinalInfoTxt;
        public RawImage[] starsGot;

        /// <summary>
        /// Set in Awake so other scripts can reach this controller; WaterExplosion calls
        /// MissionFailedFunc through it.
        /// </summary>
        public static GameController instance;
        /// <summary>
        /// These static flags are shared with other scripts and keep their values across scene
        /// loads, so Awake and Start reset them for each level.
        /// </summary>
        public static bool GameIsEnd = false;
        public GameObject preClose;		// check if the game is stopped
        bool backPressed = false;		//	 check if back button is pressed
        /// <summary>
        /// GangsCheckPoint reads this flag and ignores checkpoint hits while it is true.
        /// </summary>
        public static bool MissionSuccess = false;

        public GameObject MobileControls;		// Handle Touch controls
        public Text SpeedTxt;
        string SpeedTEXT;
        GameObject target;

        public GameObject FailedMissionPaned;
        public GameObject MissionAchivedPanel;

        public GameObject VehicleCamera;
        public Texture YellowStar;
        public Texture WhiteStar;

        public RawImage LoadingLevelImag;
        public GameObject LoadingBg;
        public Text[] LoadingTxt;

        /// <summary>
        /// Must hold at least nine strings before this scene loads. LoadingLevelDetailFun copies
        /// entries 0 to 8 during Awake, so a shorter or null array throws there.
        /// </summary>
        public static string[] LoadingIngameTxt;
        public static Texture LoadingLvlImgInGame;
        public GameObject HideLoadingBtn;
        public GameObject LoadngTxt;

        public GameObject PausePanel;
        public GameObject PauseBtn;
        bool Paused;
        /// <summary>
        /// WaterExplosion sets this when the vehicle lands in water; a successful video then
        /// reloads the scene instead of reviving the player.
        /// </summary>
        public static bool WaterDestruction = false;

        AudioSource[] AllAudios;
        /// <summary>
        /// Stays false until HideLoading, so Escape is ignored while the loading screen is up.
        /// </summary>
        bool GameStarterBool = false;

        public Sprite WatchVideoTxtr;
        public Sprite SaveMeTxtr;

        public GameObject ShowLoadingAdvertPanel;

        void OnEnable()
        {
            // Requests a banner sized to 60% of the screen for the loading screen; HideLoading
            // destroys it when play begins.
            AdmobAd.Instance().LoadBannerAd(new Vector2(Screen.width * 0.6f, Screen.height * 0.6f), AdmobAd.AdLayout.Middle_Left);
        }

        void Awake()
        {
            WaterDestruction = false;
            // 0 is the static field's default, so a scene opened with no level chosen falls back
            // to level 10.
            if (CurLevleName == 0)
            {
                CurLevleName = 10;
            }

            instance = this; 	// Basic instance referance
            // Loads from Resources at Levels/Level followed by the number, for example
            // Levels/Level10 in the fallback case.
            Instantiate(Resources.Load("Levels/Level" + CurLevleName.ToString()) as GameObject);
            LoadingLevelDetailFun();

            // Looked up after the level prefab is instantiated and kept inactive until
            // HideLoading, so its scripts do not update behind the loading screen.
            MainGameController = GameObject.FindGameObjectWithTag("GameManager");
            MainGameController.SetActive(false);
        }


        // Use this for initialization
        void Start()
        {
            StartCoroutine(LateCall());
            audiosrc = GetComponent<AudioSource>();
            otherClipPass = Resources.Load("Audio/Pass") as AudioClip;
            otherClipFails = Resources.Load("Audio/Fail") as AudioClip;
            // The screen stays on during play.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Collects the AudioSources that exist at this point; sources created later are not in
            // the array, so later mute and volume changes do not reach them.
            AllAudios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];	// Find all level audios
            // Loading-screen mix: music tagged Bgm at 0.7 and every other source muted.
            // HideLoading and unpausing switch to 0.2 music with effects unmuted.
            for (int i = 0; i < AllAudios.Length; i++)
            {
                if (AllAudios[i].gameObject.tag == "Bgm")
                {
                    AllAudios[i].volume = .7f;
                }
                else
                {
                    AllAudios[i].mute = true;		// Mute exact audios
                }
            }

            // Time.timeScale keeps its value across scene loads, and the pause and close panels
            // set it to 0, so it is restored here.
            Time.timeScale = 1;

            AdColony.Configure(
            "1.0.3",           // version
            "YOUR_ADCOLONY_APP_ID",        // get our apps ID at adcolony.com
            "YOUR_ADCOLONY_ZONE_ID"        // get our zones from adcolony.com
            );

            // Found by name in the scene; this text carries every rating and video message below.
            Txt_AdColony = GameObject.Find("Txt_AdColony").GetComponent<Text>();
            if (GoogleAnalytics.instance)		// Google Analytics
            {
                GoogleAnalytics.instance.LogScreen("Level" + CurLevleName.ToString());			// send screen instance to google analytics
                print("Level" + CurLevleName.ToString());
            }

            AdmobAd.Instance().LoadInterstitialAd(true);
            VehicleCol = false;		// Vehicle has not crashed at start 

            MissionAchivedPanel.SetActive(false);		// Disable the Mission Archived Panel
            FailedMissionPaned.SetActive(false);		// Disable the Mission Failed Panel
            MissionSuccess = false;						// Mission Archived false at start
            GameIsEnd = false;							// GameisEnd false at start

            preClose.SetActive(false);					// Disable preClose Panel

            target = GameObject.FindWithTag("Player");
            Txt_AdColony.text = string.Empty;
        }

        IEnumerator LateCall()
        {
            // After three seconds the loading text is swapped for HideLoadingBtn.
            yield return new WaitForSeconds(3);
            LoadngTxt.SetActive(false);
            HideLoadingBtn.SetActive(true);
        }

        // Update is called once per frame
        void Update()
        {
            // Escape only acts after HideLoading and before the level ends or is won.
            if (Input.GetKeyDown(KeyCode.Escape) && GameStarterBool && !GameIsEnd && !MissionSuccess)
            {

                PreClosePanel();
            }

            // Speed is cast to int before doubling, so 12.7 shows 24. Reverse gives a negative
            // value, for example -5.4 gives -10, and the minus is stripped below to show 10 Km/h.
            SpeedTEXT = ((int)target.GetComponent<VehicleController>().speed * 2).ToString() + " Km/h";

            if (SpeedTEXT.Contains("-"))
            {
                SpeedTEXT = SpeedTEXT.Replace("-", string.Empty);
            }
            SpeedTxt.text = SpeedTEXT;

        }

        public void levelCompletion(bool Check, float Timer)
        {
        }


        public void CallNextPoint()
        {
            Level3Manager.Instance.EnableNextPoint();
        }

        /// <summary>
        /// Escape and BackToMenu both route here. While paused it only unpauses, so the close panel
        /// never opens over the pause panel. Otherwise each call toggles backPressed. The panel
        /// opens with time frozen and effects muted, or closes with time restored and the 0.2 music
        /// mix.
        /// </summary>
        void PreClosePanel()
        {
            if (Paused)
            {
                PauseMenu();
                return;
            }

            if (!GameIsEnd && !MissionSuccess)
            {
                backPressed = !backPressed;
                if (backPressed == true)
                {

                    MobileControls.SetActive(false);
                    for (int i = 0; i < AllAudios.Length; i++)
                    {
                        if (AllAudios[i].gameObject.tag == "Bgm")
                        {
                            AllAudios[i].volume = .7f;
                        }
                        else
                        {
                            AllAudios[i].mute = true;		// Mute exact audios
                        }
                    }
                    Time.timeScale = 0;
                    preClose.SetActive(true);
                }
                else
                {
                    MobileControls.SetActive(true);
                    for (int i = 0; i < AllAudios.Length; i++)
                    {
                        if (AllAudios[i].gameObject.tag == "Bgm")
                        {
                            AllAudios[i].volume = .2f;
                        }
                        else
                        {
                            AllAudios[i].mute = false;
                        }
                    }
                    preClose.SetActive(false);
                    Time.timeScale = 1;

                }
            }

        }

        public void ResetLevel()
        {
            // Reloads the current scene; CurLevleName is static, so the same level prefab is built
            // again.
            Application.LoadLevel(Application.loadedLevel);
        }
        public void HomeBtn()
        {
            // Reset before leaving because the time scale persists across scenes and may be 0 from
            // the close panel.
            Time.timeScale = 1;
            Application.LoadLevel("CarRcMenu");
        }
        public void BackToMenu()
        {
            PreClosePanel();
        }

        public void QuitTheGame()
        {
            Application.Quit();
        }
        public void OpenUrl(string url)
        {
            Application.OpenURL(url);
        }

        // Open next level after mission success
        public void openNextLevel()
        {
            Application.LoadLevel("CarRcMenu");
        }



        /// <summary>
        /// Called by WaterExplosion after it sets GameIsEnd. It plays the fail clip, dresses the
        /// watch-video button as Save me, and leaves revealing the failed panel to
        /// ShowAdmobAdInterstial.
        /// </summary>
        public void MissionFailedFunc()
        {
            audiosrc.clip = otherClipFails;
            audiosrc.Play();
			

            WatchVideoBtn.GetComponent<Image>().sprite = SaveMeTxtr;
            // One button is shared by both end panels, so it is reparented under whichever panel
            // will be shown.
            WatchVideoBtn.transform.parent = FailedMissionPaned.transform;
			
            MobileControls.SetActive(false);
            WatchVideoBtn.SetActive(true);
            // As after a pass, the advert panel is shown only when an interstitial is flagged ready,
            // since only that path hides it again.
            if (PlayerPrefs.GetInt("Interstitial Ready", 0) == 1)
            {
                StartCoroutine(ShowLoadingAdvertScreen(.3f));
            }
            StartCoroutine(ShowAdmobAdInterstial(3, false));

            // Stops VehicleCameraController; a successful revive in OnV4VCResult enables it again.
            VehicleCamera.GetComponent<VehicleCameraController>().enabled = false;

            Txt_AdColony.text = "Save me";
        }
        /// <summary>
        /// Does the same as MissionFailedFunc for a pass, with the watch-video sprite and the
        /// achieved panel. It does not set MissionSuccess itself.
        /// </summary>
        public void MissionAchived()
        {
            audiosrc.clip = otherClipPass;
            audiosrc.Play();
			
            WatchVideoBtn.GetComponent<Image>().sprite = WatchVideoTxtr;
            WatchVideoBtn.transform.parent = MissionAchivedPanel.transform;
			
            MobileControls.SetActive(false);			// Disable control layout
            if (PlayerPrefs.GetInt("Interstitial Ready", 0) == 1)
            {
                StartCoroutine(ShowLoadingAdvertScreen(.3f));
            }
            StartCoroutine(ShowAdmobAdInterstial(3f, true));
            VehicleCamera.GetComponent<VehicleCameraController>().enabled = false;
        }

        /// <summary>
        /// Shows the advert cover panel after a short delay. ShowAdmobAdInterstial hides it one
        /// second after showing the interstitial.
        /// </summary>
        IEnumerator ShowLoadingAdvertScreen(float time)
        {
            yield return new WaitForSeconds(time);
            ShowLoadingAdvertPanel.SetActive(true);
        }


        /// <summary>
        /// Mutes effects first. If PlayerPrefs flags an interstitial as ready, it waits the given
        /// seconds (3 from both callers), shows the ad and hides the cover panel a second later;
        /// otherwise it waits 0.5 s. It then activates the achieved panel when pass is true, else
        /// the failed panel. WaitForSeconds uses scaled time, so these waits do not advance while
        /// the time scale is 0.
        /// </summary>
        IEnumerator ShowAdmobAdInterstial(float time, bool pass)
        {

            int coun = 0;
            while (coun < AllAudios.Length)
            {
                if (AllAudios[coun].gameObject.tag == "Bgm")
                {
                    AllAudios[coun].volume = .7f;
                }
                else
                {
                    AllAudios[coun].mute = true;		// Mute exact audios
                }
                coun++;
            }

            if (PlayerPrefs.GetInt("Interstitial Ready", 0) == 1)
            {
                yield return new WaitForSeconds(time);
                AdmobAd.Instance().ShowInterstitialAd();
                yield return new WaitForSeconds(1f);
                ShowLoadingAdvertPanel.SetActive(false);
            }

            else
            {
                yield return new WaitForSeconds(.5f);
            }

            if (pass)
            {
                // Show Final Panel List
                MissionAchivedPanel.SetActive(true);
            }
            else
            {
                // Show Final Panel List
                FailedMissionPaned.SetActive(true);
            }

        }



        /// <summary>
        /// Expects at least five strings: four result texts, then the star count at index 4 as "3",
        /// "2" or anything else for one star. It first stores 4 under the next level's key,
        /// replacing any stored value.
        /// </summary>
        public void LevelFinalInfo(string[] LevelFinishedStr)
        { 
         
            PlayerPrefs.SetInt("Level" + (CurLevleName + 1).ToString(), 4);
            LevelFinalInfoTxt[0].text = LevelFinishedStr[0];
            LevelFinalInfoTxt[1].text = LevelFinishedStr[1];
            LevelFinalInfoTxt[2].text = LevelFinishedStr[2];
            LevelFinalInfoTxt[3].text = LevelFinishedStr[3];

            // Check every star we have earned and set ratboard accordingly
            if (LevelFinishedStr[4] == "3")
            {
                CurRatingStars = "3";
                WatchVideoBtn.SetActive(false);
                Txt_AdColony.text = "Well Done!";
                // Only two star images are set, so three stars shows both yellow, two shows one
                // and one shows none.
                starsGot[0].texture = YellowStar;
                starsGot[1].texture = YellowStar;
                // Three stars is stored outright. Two and one are written only when they beat the
                // stored value, and GetInt gives 0 for an absent key. For example, a stored 3
                // survives a later 2, and a stored 2 survives a later 1.
                PlayerPrefs.SetInt("Level" + CurLevleName.ToString(), 3);
            }
            else if (LevelFinishedStr[4] == "2")
            {
                CurRatingStars = "2";
                WatchVideoBtn.SetActive(false);
                Txt_AdColony.text = "Good Try!";
                starsGot[0].texture = YellowStar;
                starsGot[1].texture = WhiteStar;
                if (PlayerPrefs.GetInt("Level" + CurLevleName.ToString()) < 2)
                {
                    PlayerPrefs.SetInt("Level" + CurLevleName.ToString(), 2);
                }
            }
            else
            {
                CurRatingStars = "1";
                WatchVideoBtn.SetActive(true);
                Txt_AdColony.text = "Watch Video to Improve your Current Rating";
                starsGot[0].texture = WhiteStar;
                starsGot[1].texture = WhiteStar;
                if (PlayerPrefs.GetInt("Level" + CurLevleName.ToString()) < 1)
                {
                    PlayerPrefs.SetInt("Level" + CurLevleName.ToString(), 1);
                }
            }
        }

        /// <summary>
        /// Raises a stored one-star rating to two and updates the stars; any other stored value is
        /// left alone.
        /// </summary>
        void LevelInfoAfterVideoAd()
        {
            if (PlayerPrefs.GetInt("Level" + CurLevleName) == 1)
            {
                PlayerPrefs.SetInt("Level" + CurLevleName.ToString(), 2);
                starsGot[0].texture = YellowStar;
                starsGot[1].texture = WhiteStar;
            }
        }
        /// <summary>
        /// Starts play: enables Escape handling, activates the GameManager object, removes the
        /// banner and loading screen, and switches to 0.2 music with effects unmuted.
        /// </summary>
        public void HideLoading()
        {
            GameStarterBool = true;
            MainGameController.SetActive(true);
            AdmobAd.Instance().DestroyBannerAd();
            LoadingBg.SetActive(false);
            MobileControls.SetActive(true);
            for (int i = 0; i < AllAudios.Length; i++)
            {
                if (AllAudios[i].gameObject.tag == "Bgm")
                {
                    AllAudios[i].volume = .2f;
                }
                else
                {
                    AllAudios[i].mute = false;
                }
            }
            HideLoadingBtn.SetActive(false);
        }

        /// <summary>
        /// Runs from Awake, before Start. LoadingTxt also needs at least nine entries.
        /// </summary>
        void LoadingLevelDetailFun()
        {
            LoadingLevelImag.texture = LoadingLvlImgInGame;
            LoadingTxt[0].text = LoadingIngameTxt[0];
            LoadingTxt[1].text = LoadingIngameTxt[1];
            LoadingTxt[2].text = LoadingIngameTxt[2];
            LoadingTxt[3].text = LoadingIngameTxt[3];
            LoadingTxt[4].text = LoadingIngameTxt[4];
            LoadingTxt[5].text = LoadingIngameTxt[5];
            LoadingTxt[6].text = LoadingIngameTxt[6];
            LoadingTxt[7].text = LoadingIngameTxt[7];
            LoadingTxt[8].text = LoadingIngameTxt[8];
        }



        /// <summary>
        /// Each call toggles Paused. Pausing freezes time, hides the touch controls and uses the
        /// 0.7 music, muted-effects mix. Unpausing restores time and the 0.2 mix. PreClosePanel
        /// calls this only to unpause.
        /// </summary>
        public void PauseMenu()
        {
            Paused = !Paused;
            if (Paused)
            {
                Time.timeScale = 0;
                MobileControls.SetActive(false);
                PausePanel.SetActive(true);
                for (int i = 0; i < AllAudios.Length; i++)
                {
                    if (AllAudios[i].gameObject.tag == "Bgm")
                    {
                        AllAudios[i].volume = .7f;
                    }
                    else
                    {
                        AllAudios[i].mute = true;		// Mute exact audios
                    }
                }
            }
            else
            {
                Time.timeScale = 1;
                MobileControls.SetActive(true);
                PausePanel.SetActive(false);
                for (int i = 0; i < AllAudios.Length; i++)
                {
                    if (AllAudios[i].gameObject.tag == "Bgm")
                    {
                        AllAudios[i].volume = .2f;
                    }
                    else
                    {
                        AllAudios[i].mute = false;
                    }
                }
            }
        }

        /// <summary>
        /// When a rewarded video is available for zoneID, it clears the message, applies the reward
        /// through OnV4VCResult at once, then shows the video with or without the offer popup
        /// according to prePopup. Otherwise it configures AdColony again and reports that no video
        /// is available.
        /// </summary>
        public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
        {
            if (AdColony.IsV4VCAvailable(zoneID))
            {
				
                Txt_AdColony.text = string.Empty;
                OnV4VCResult(true, "text", 1);

                if (prePopup)
                    AdColony.OfferV4VC(postPopup, zoneID);
                else
                    AdColony.ShowV4VC(postPopup, zoneID);
            }
            else
            {
                // try configuring again
                AdColony.Configure(
                                    "1.0.3",           // version
                                    "YOUR_ADCOLONY_APP_ID",        // get our apps ID at adcolony.com
                                    "YOUR_ADCOLONY_ZONE_ID"        // get our zones from adcolony.com
                                    );

                Txt_AdColony.text = "No Video Available";
            }
		
        }


		
        /// <summary>
        /// After a pass, success gives two stars and stores 2. After a failure, it reloads the
        /// scene if the vehicle went into water. Otherwise it revives the player: it shows
        /// FailRestGame, re-enables the camera, hides the failed panel and sends VideoWatchedSaveMe
        /// to the GameManager object.
        /// </summary>
        void OnV4VCResult(bool success, string name, int amount)
        {
            if (success)
            {
				
                if (MissionSuccess)
                {
                    starsGot[0].texture = YellowStar;
                    starsGot[1].texture = WhiteStar;
                    Txt_AdColony.text = "Rating Improved!";
                    PlayerPrefs.SetInt("Level" + CurLevleName.ToString(), 2);
                }
                else if (GameIsEnd)
                {

                    if (WaterDestruction)
                    {
                        FailedMissionPaned.SetActive(false);
                        Application.LoadLevel(Application.loadedLevel);
                    }
                    else
                    {
                        FailRestGame.SetActive(true);

                        VehicleCamera.GetComponent<VehicleCameraController>().enabled = true;
                        FailedMissionPaned.SetActive(false);
						 
						MainGameController.SendMessage("VideoWatchedSaveMe");
						 
                        Txt_AdColony.text = string.Empty;
                    }
                }

                // After a pass, the next level gets 1 only when nothing is stored for it, so a
                // failure unlocks nothing and an existing value is kept.
                if (MissionSuccess && PlayerPrefs.GetInt("Level" + (CurLevleName + 1).ToString()) < 1)
                    PlayerPrefs.SetInt("Level" + (CurLevleName + 1).ToString(), 1);
                NosPopUp = true;
            }
            else
            {
                Txt_AdColony.text = "Video Failed...";
            }
        }


        void OnVideoFinished(bool ad_was_shown)
        {
            Txt_AdColony.text = string.Empty;
        }


        public void WatchVideoFun()
        {
            // Hidden first so it cannot be pressed again while the video runs.
            WatchVideoBtn.SetActive(false);
            if (GoogleAnalytics.instance)		// Google Analytics
            {
                GoogleAnalytics.instance.LogScreen("Watch Video");

            }
            Debug.Log("button pressed,");
            PlayV4VCAd("YOUR_ADCOLONY_ZONE_ID", false, false);
        }
        /// <summary>
        /// Restores play after a revive. It unmutes every collected source, including Bgm ones, and
        /// leaves their volume as it was. It then re-shows the controls, hides FailRestGame and
        /// sends ClickToStartAgain to the GameManager object.
        /// </summary>
        public void AftervideoWatchedFailed()
        {
            for (int i = 0; i < AllAudios.Length ; i++)
            {
                AllAudios[i].mute = false;
            }
            MobileControls.SetActive(true);
            FailRestGame.SetActive(false);
            MainGameController.SendMessage("ClickToStartAgain");
        }

    } // End of Class
}
