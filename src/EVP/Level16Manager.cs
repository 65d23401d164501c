/*
 * Rates a follow mission by how far the player's vehicle drifts from HeliCopter. Update samples
 * the gap each frame only while CheckDistance is on. It colours the live reading, keeps the
 * largest whole-unit gap and calls the failure path once the gap passes the limit. EnableNextPoint
 * ends the mission and rates that maximum. VideoWatchedSaveMe and ClickToStartAgain form a
 * two-step retry: the first parks the car and resets state, and the second restarts the helicopter
 * and releases the car.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace EVP {
    /// <summary>
    /// Helicopter-chase mission: the player must keep within 30 units of HeliCopter while
    /// CheckDistance is set, and the largest gap is shown and rated.
    /// </summary>
    public class Level16Manager : MonoBehaviour
    {
        bool CheckDistance;

        Text infoTxtFinal;
        Text Status1;
        float Timer;
        AudioClip otherClip;
        AudioSource audio;


        public GameObject EndParkingPoint;
        public static Level16Manager Instance;
        public GameObject Target_Vehicle;
        public Transform HeliCopter;

        public Transform Taget_VehicleNewPos;
        public Transform OtherRacingCarNewPos;

        float Distance;
        public static bool VehicleCol;

        public Text Status2;
        GameObject ExtraGUI3, ExtraGUI1;

        int MaxDistance;
        int CurChekPnt;
        public string[] StarsInfo;

        void Awake()
        {
            Instance = this;
        }
        void Start()
        {

            // Distance is still 0 here, so the recorded maximum starts at 0.
            MaxDistance = (int)Distance;
            infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
            Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
            Status1.text = " --";
            ExtraGUI3 = GameObject.Find("ExtraGUI3");
            ExtraGUI1 = GameObject.Find("ExtraGUI1");
            ExtraGUI1.GetComponent<Text>().text = "Distance";
            ExtraGUI3.SetActive(false);

            Status2 = GameObject.Find("Objective2txt").GetComponent<Text>();
            Status2.text = "MAX Distance : --";

            audio = GetComponent<AudioSource>();
            otherClip = (AudioClip)Resources.Load("Audio/PointCollect");
            audio.clip = otherClip;
        }

        void Update()
        {
            // Setting GameIsEnd stops the sampling, so the failure call runs once until
            // VideoWatchedSaveMe clears the flag.
            if (CheckDistance && !GameController.GameIsEnd)
            {
                Distance = Vector3.Distance(Target_Vehicle.transform.position, HeliCopter.position);

                // The maximum is kept by truncation: a gap of 18.9 records 18, and a later 18.4
                // still passes 18 < 18.4, rewriting the same value.
                if (MaxDistance < Distance)
                {
                    MaxDistance = (int)Distance;
                    Status2.text = "MAX Distance : " + MaxDistance;
                }

                print(Distance);
                Status1.text = Math.Round(Distance, 0).ToString();
                // Colour bands: up to 22 is white, above 22 and below 27 yellow, 27 and above red;
                // e.g. 31 shows red and also fails.
                if (Distance > 22.0f)
                {
                    if (Distance < 27.0f)
                    {
                        Status1.color = Color.yellow;
                    }
                    else
                    {
                        Status1.color = Color.red;
                    }

                    if (Distance > 30)
                    {
                        GameController.instance.MissionFailedFunc();
                        GameController.GameIsEnd = true;
                    }

                }
                else
                {
                    Status1.color = Color.white;
                }

            }
        }

        public void ChckntChkDistance(bool check)
        {
            // Gates all distance sampling in Update; nothing is measured until some caller passes
            // true.
            CheckDistance = check;
        }

        public void EnableNextPoint()
        {


            audio.Play();

            GameController.MissionSuccess = true;
            GameObject InGameUIPanel = GameObject.Find("GamePlayUI");
            infoTxtFinal.color = Color.yellow;
            infoTxtFinal.text = "Misssion Completed!";
            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            InGameUIPanel.SetActive(false);
            StartCoroutine(MissionSuccess(1.0f));

            // Rated on the truncated maximum: 10 or less gives three stars, 11 to 15 two, anything
            // larger one.
            if (MaxDistance <= 10)
            {
                StarsInfo[4] = "3";

            }
            else if (MaxDistance <= 15)
            {
                StarsInfo[4] = "2";
            }
            else
            {
                StarsInfo[4] = "1";
            }


            StarsInfo[3] = "Max Distance : " + MaxDistance.ToString();
            GameController.instance.LevelFinalInfo(StarsInfo);
        }

        public void FinalMessage()
        {
            // Once the mission has failed, the parking prompt is not shown.
            if (!GameController.GameIsEnd)
            {
                infoTxtFinal.color = Color.green;
                infoTxtFinal.text = "No one can defeat you! Go to the Parking pad!";

            }
        }

        IEnumerator MissionSuccess(float time)
        {

            yield return new WaitForSeconds(time);
            GameController.instance.MissionAchived();


        }


        public void VideoWatchedSaveMe()
        {
            // Moves the car to the saved spot and makes it kinematic, so it holds still until
            // ClickToStartAgain releases it.
            Target_Vehicle.transform.position = Taget_VehicleNewPos.position;
            Target_Vehicle.transform.rotation = Taget_VehicleNewPos.rotation;
            Target_Vehicle.GetComponent<Rigidbody>().isKinematic = true;
            // SendMessage calls a method of this name on the helicopter's components, passing the
            // transform as its argument.
            HeliCopter.SendMessage("DestroyMeOnGameFail", OtherRacingCarNewPos);

            // Clearing GameIsEnd lets distance checks resume once CheckDistance is still on.
            GameController.GameIsEnd = false;
            // Resetting the maximum means a retry is rated only on gaps measured after the
            // restart.
            MaxDistance = 0;
            infoTxtFinal.color = Color.white;
            infoTxtFinal.text = "Follow the Car Again!";


        }
        public void ClickToStartAgain()
        {
            // Second half of the retry: the helicopter gets its restart message and the car's
            // physics are released in the same call.
            HeliCopter.SendMessage("RestartAfterLevelFail", OtherRacingCarNewPos);
            Target_Vehicle.GetComponent<Rigidbody>().isKinematic = false;
        }





    }
}
