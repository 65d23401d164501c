/*
 * Runs a 60-second timed level and exposes itself through the static Instance. Each frame it
 * counts the timer down while GameController reports the mission neither won nor ended. When the
 * timer reaches zero it freezes the vehicle and reports failure once. EnableNextPoint handles
 * completion: it plays a sound, shows a message, rates stars from the pedestrian hit count, and
 * marks the mission achieved one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EVP

{

    public class Level3Manager : MonoBehaviour
    {
        private int PedestrianTouchCount;
        private Text infoTxtFinal;
        private Text CollisionTxt;

        private Text Status1;
        private float Timer;
        public Transform[] Chkpnts;                       
        private int CurChekPnt;

        AudioClip otherClip;
        AudioSource audio;

        public GameObject EndParkingPoint;


        public static Level3Manager Instance;

        public GameObject Target_Vehicle;
        bool GameFinished;

        public string[] StarsInfo;

        private void Awake()
        {
            Instance = this;


        }
        // Use this for initialization
        void Start()
        {
            Timer = 60.0f;
            CollisionTxt = GameObject.Find("Objective2txt").GetComponent<Text>();
            CollisionTxt.text = "Pedestrian hit : 0    ";
            Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();

            audio = GetComponent<AudioSource>();
            otherClip = Resources.Load("Audio/PointCollect") as AudioClip;
            audio.clip = otherClip;

            // CurChekPnt starts at 0, so the first checkpoint is shown; an empty Chkpnts array
            // throws here.
            Chkpnts[CurChekPnt].gameObject.SetActive(true);


        }

        // Update is called once per frame
        void Update()
        {

            // Once Timer is at or below zero this branch runs every frame. GameFinished makes the
            // failure run only once until ClickToStartAgain clears it.
            if (Timer > 0.0f)
            {
                if (GameController.MissionSuccess == false && GameController.GameIsEnd == false)
                {
                    Timer -= Time.deltaTime;
                }

            }
            else
            {
                if (!GameFinished)
                {
                    Target_Vehicle.GetComponent<Rigidbody>().isKinematic = true;
                    GameController.GameIsEnd = true;
                    GameController.instance.MissionFailedFunc();
                    GameFinished = true;
                }

            }
            // The timer is shown to one decimal, so 42.37 displays as "42.4".
            Status1.text = System.Math.Round(Timer, 1).ToString();
        }
        public void EnableNextPoint()
        {
            audio.Play();
            GameController.MissionSuccess = true;


            GameObject GamePlayUI = GameObject.Find("GamePlayUI");
            infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
            infoTxtFinal.color = Color.yellow;
            infoTxtFinal.text = "Misssion Completed!";
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<VehicleCameraController>().enabled = false;


            EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
            // MissionAchived runs one second after this call, so the star info below is already
            // handed to LevelFinalInfo.
            StartCoroutine(MissionSuccess(1));
            // Star rating: 0 hits gives "3", 1 or 2 hits give "2", 3 or more give "1". StarsInfo
            // needs at least five entries.
            if (PedestrianTouchCount == 0)
            {
                StarsInfo[4] = "3";
            }
            else if (PedestrianTouchCount <= 2)
            {
                StarsInfo[4] = "2";
            }
            else if (PedestrianTouchCount > 2)
            {
                StarsInfo[4] = "1";
            }
            StarsInfo[3] = "Pedestrians hit : " + PedestrianTouchCount.ToString();
            GameController.instance.LevelFinalInfo(StarsInfo);

        }

        public void PedestrianTouch()
        {
            PedestrianTouchCount = PedestrianTouchCount + 1;
            CollisionTxt.text = "Pedestrian hit : " + PedestrianTouchCount.ToString();
          
         }

        IEnumerator MissionSuccess(float time)
        {
            yield return new WaitForSeconds(time);
            GameController.instance.MissionAchived();
            // All motion is frozen only after the one-second delay.
            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;



        }
        /// <summary>
        /// Clears the hit count, so a later finish rates 3 stars unless new hits occur.
        /// </summary>
        public void VideoWatchedSaveMe()
        {
            PedestrianTouchCount = 0;
            CollisionTxt.text = "Pedestrian hit : " + PedestrianTouchCount.ToString();

        }

        /// <summary>
        /// Restores a full 60 seconds and unfreezes the vehicle. The pedestrian count and
        /// MissionSuccess are left unchanged.
        /// </summary>
        public void ClickToStartAgain()
        {
            GameFinished = false;
            Timer = 60.0f;
            GameController.GameIsEnd = false;
            Target_Vehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

}
