/*
 * Runs a timed checkpoint mission. Start shows the first checkpoint, and Update adds frame time to
 * Timer and writes it to the objective text until GameController.MissionSuccess is set. Each
 * EnableNextPoint call steps forward one checkpoint. The call at the second-to-last index sends
 * the player to the parking pad. The call after that ends the mission, rates the time with stars
 * and passes StarsInfo to GameController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace EVP
{
    public class Level13Manager : MonoBehaviour
    {

        Text infoTxtFinal;
        Text Status1;
        float Timer;

        public Transform[] Chkpnts;
        int CurChekPnt;
        AudioClip otherClip;
        AudioSource audio;

        public GameObject EndParkingPoint;
        public static Level13Manager Instance;

        public GameObject Target_Vehicle;

        public string[] StarsInfo;
        void Awake()
        {
            // Static handle that lets other scripts reach this manager; it is set in Awake, so it
            // exists before any Start runs.
            Instance = this;
        }
        void Start()
        {
            Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
            audio = GetComponent<AudioSource>();
            otherClip = (AudioClip)Resources.Load("Audio/PointCollect");
            audio.clip = otherClip;
            // CurChekPnt is still 0 here, so only the first checkpoint is shown.
            Chkpnts[CurChekPnt].gameObject.SetActive(true);
        }
        void Update()
        {
            if (!GameController.MissionSuccess)
            {
                Timer += Time.deltaTime;
            }
            // Rounded to one decimal, e.g. 12.347 shows as 12.3; it keeps refreshing after the
            // timer stops, so the final time stays on screen.
            Status1.text = Math.Round(Timer,1).ToString();

        }
        public void EnableNextPoint()
        {
            audio.Play();
            // With 5 checkpoints, the calls at indices 0, 1 and 2 advance here, the call at 3
            // takes the next branch to reach index 4, and the call at 4 completes the mission.
            if (CurChekPnt < Chkpnts.Length - 2)
            {
                Chkpnts[CurChekPnt].gameObject.SetActive(false);
                CurChekPnt++;
                Chkpnts[CurChekPnt].gameObject.SetActive(true);
            }
            else if (CurChekPnt < Chkpnts.Length - 1 && CurChekPnt > 0)
            {

                infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
                infoTxtFinal.color = Color.green;
                infoTxtFinal.text = "Good Work! Go to the Parking pad!";
                EndParkingPoint.GetComponent<ParkingPointColor>().enabled = true;
                Chkpnts[CurChekPnt].gameObject.SetActive(false);
                CurChekPnt++;
                Chkpnts[CurChekPnt].gameObject.SetActive(true);

            }
            else
            {
                GameController.MissionSuccess = true;
                GameObject InGameUIPanel = GameObject.Find("GamePlayUI");
                // infoTxtFinal is looked up only in the middle branch, so that branch must have
                // run before this one.
                infoTxtFinal.color = Color.yellow;
                infoTxtFinal.text = "Misssion Completed!";
                Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
                InGameUIPanel.SetActive(false);
                StartCoroutine(MissionSuccess(1.0f));



                
                // Three stars need 35 s or less and no collision. Because && binds tighter than
                // ||, the next test gives two stars for a fast run with a collision or a slow run
                // without one; e.g. 40 s with a collision gets one star.
                if (Timer <= 35 && !GameController.VehicleCol)
                {
                    StarsInfo[4] = "3";
                    
                }
                else if (Timer <= 35 && (GameController.VehicleCol) || Timer >= 35 && !GameController.VehicleCol)
                {
                    StarsInfo[4] = "2";
                }
                else
                {
                    StarsInfo[4] = "1";
                }


                // StarsInfo needs at least five entries: index 3 holds the unrounded time text and
                // index 4 the star count.
                StarsInfo[3] = "Your Time : "+Timer;
                GameController.instance.LevelFinalInfo(StarsInfo);
            }

        }

        public void VehicleColCheck()
        {

        }

        IEnumerator MissionSuccess(float time)
        {

            // Holds the result screen back for the given seconds after the completion text
            // appears.
            yield return new WaitForSeconds(time);
            GameController.instance.MissionAchived();


        }
    }
}
