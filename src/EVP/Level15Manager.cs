/*
 * Runs a timed checkpoint mission. Start shows the first checkpoint, and Update accumulates Timer
 * into the objective text until GameController.MissionSuccess is set. Each EnableNextPoint call
 * advances one checkpoint, and the second-to-last step points the player to the parking pad. The
 * final call ends the mission with a 30-second star limit and turns off the camera controller. The
 * vehicle is frozen only after the coroutine's delay, not at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace EVP
{
    public class Level15Manager : MonoBehaviour
    {

        Text infoTxtFinal;
        Text Status1;
        float Timer;

        public Transform[] Chkpnts;
        int CurChekPnt;
        AudioClip otherClip;
        AudioSource audio;

        public GameObject EndParkingPoint;
        public static Level15Manager Instance;

        public GameObject Target_Vehicle;

        public string[] StarsInfo;
        void Awake()
        {
            // Static handle that lets other scripts call EnableNextPoint; it is set in Awake, so
            // it exists before any Start runs.
            Instance = this;
        }
        void Start()
        {
            Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
            audio = GetComponent<AudioSource>();
            otherClip = (AudioClip)Resources.Load("Audio/PointCollect");
            audio.clip = otherClip;
            // CurChekPnt starts at 0, so only the first checkpoint is made visible.
            Chkpnts[CurChekPnt].gameObject.SetActive(true);
        }
        void Update()
        {
            if (!GameController.MissionSuccess)
            {
                Timer += Time.deltaTime;
            }
            // Shown to one decimal, e.g. 29.96 shows as 30; it keeps refreshing after the stop, so
            // the final time stays visible.
            Status1.text = Math.Round(Timer,1).ToString();

        }
        public void EnableNextPoint()
        {
            audio.Play();
            // With 4 checkpoints, the calls at indices 0 and 1 advance here, the call at 2 takes
            // the parking branch to reach 3, and the call at 3 completes.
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
                // infoTxtFinal is assigned only in the parking branch, which must therefore have
                // run first.
                infoTxtFinal.color = Color.yellow;
                infoTxtFinal.text = "Misssion Completed!";
                EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
                InGameUIPanel.SetActive(false);
                // Switching off the camera controller leaves the view where it is for the result
                // screen.
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<VehicleCameraController>().enabled = false;
                StartCoroutine(MissionSuccess(1.0f));



                
                // Three stars need 30 s or less and no collision. Since && binds tighter than ||,
                // two stars go to a fast run with a collision or a slow run without one; e.g. 33 s
                // with a collision gets one.
                if (Timer <= 30 && !GameController.VehicleCol)
                {
                    StarsInfo[4] = "3";
                    
                }
                else if (Timer <=30 && (GameController.VehicleCol) || Timer >=30 && !GameController.VehicleCol)
                {
                    StarsInfo[4] = "2";
                }
                else
                {
                    StarsInfo[4] = "1";
                }


                // StarsInfo must hold at least five entries; slot 3 gets the unrounded time text
                // and slot 4 the star count.
                StarsInfo[3] = "Your Time : "+Timer;
                GameController.instance.LevelFinalInfo(StarsInfo);
            }

        }


        IEnumerator MissionSuccess(float time)
        {

            yield return new WaitForSeconds(time);
            GameController.instance.MissionAchived();
            // The freeze comes after the wait, so the vehicle's Rigidbody stays unconstrained for
            // that one second.
            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;


        }
    }
}
