/*
 * Runs a mission to destroy three AI gang cars. OnEnable gathers every AiCar-tagged object into
 * AiCars, and all later methods index that array. GangsCarColl counts down hits and completes the
 * mission when none are left. ChkFinalStats freezes the AI and either fails the mission or
 * completes it, depending on how many cars were destroyed. VideoWatchedSaveMe parks the three AI
 * cars and the player on FailedAiCarPos spots, and ClickToStartAgain lets them all move again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace EVP {
    public class Level16ManagerReal : MonoBehaviour
    {

        Text infoTxtFinal;
        Text Status1;
        AudioClip otherClip;
        AudioSource audio;


        public GameObject EndParkingPoint;
        public static Level16ManagerReal Instance;
        public GameObject Target_Vehicle;
        public Transform OtherRacingCar;

        GameObject[] AiCars;
        float Distance;
        public static bool VehicleCol;

        public GameObject Status2;
        GameObject ExtraGUI3, ExtraGUI1;
        public string[] StarsInfo;
        int MaxDistance;

        int GangCar = 3;

        public Transform[] FailedAiCarPos;

        private void OnEnable()
        {
            // OnEnable runs before Start. Clearing parent makes each AI car and the GameManager
            // object a scene root, so a former parent's movement no longer carries them.
            AiCars = GameObject.FindGameObjectsWithTag("AiCar");
            foreach (GameObject AiCr in AiCars)
            {
                AiCr.transform.parent = null;
            }
            GameObject.FindGameObjectWithTag("GameManager").transform.parent = null;
        }

        void Awake()
        {
            Instance = this;
        }
        void Start()
        {

            MaxDistance = (int)Distance;

            infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();
            // CurLevleName picks the prompt; any other value keeps whatever text MainInfoTxt
            // already has.
            if (GameController.CurLevleName == 7)
            {
                infoTxtFinal.text = "Destroy Gansters!";
            }
            if (GameController.CurLevleName == 16)
            {
                infoTxtFinal.text = "Through Gangsters in water!";
            }

            Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
            // Matches GangCar starting at 3.
            Status1.text = " 3/3";
            ExtraGUI3 = GameObject.Find("ExtraGUI3");
            ExtraGUI1 = GameObject.Find("ExtraGUI1");
            ExtraGUI1.GetComponent<Text>().text = "Gangsters left :";
            ExtraGUI3.SetActive(false);

            Status2 = GameObject.Find("Objective2");
            Status2.SetActive(false);

            audio = GetComponent<AudioSource>();
            otherClip = (AudioClip)Resources.Load("Audio/PointCollect");
            audio.clip = otherClip;
        }

        void Update()
        {
        }

        public void GangsCarColl()
        {
            // After the game ends, further hits no longer change the count.
            if (!GameController.GameIsEnd)
            {

                GangCar--;

                if (GangCar > 2)
                {
                    EnableNextPoint();
                }

                // Destroying the last gang car completes the mission at once with three stars.
                if (GangCar == 0)
                {
                    EnableNextPoint();
                }


                // E.g. after two hits GangCar is 1 and the counter reads "1/3".
                Status1.text = GangCar + "/3";

            }

        }

        public void ChkFinalStats()
        {

            // Halts every AI car: kinematic bodies ignore forces, and the disabled AI no longer
            // drives them.
            foreach (GameObject AiCr in AiCars)
            {
                AiCr.transform.GetComponent<Rigidbody>().isKinematic = true;
                AiCr.transform.GetComponent<SAICSmartAICar>().enabled = false;
            }

            // No car destroyed means failure; any lower count completes the mission with a rating.
            if (GangCar == 3)
            {
                infoTxtFinal.color = Color.red;
                infoTxtFinal.text = "Mission Failed!";
                GameController.GameIsEnd = true;
                GameController.instance.MissionFailedFunc();
            }
            if (GangCar < 3)
            {
                EnableNextPoint();
            }

        }

        public void EnableNextPoint()
        {
            audio.Play();
            GameController.MissionSuccess = true;
            infoTxtFinal.color = Color.yellow;
            infoTxtFinal.text = "Misssion Completed!";

            StartCoroutine(MissionSuccess(1.0f));
            // Stars follow cars left: 0 left gives 3, 1 gives 2, and 2 gives 1.
            if (GangCar == 0)
            {
                StarsInfo[4] = "3";

            }
            else if (GangCar == 1)
            {
                StarsInfo[4] = "2";
            }
            else
            {
                StarsInfo[4] = "1";
            }


            // For 0, 1 or 2 cars left, the star string equals the number destroyed (3 − GangCar),
            // so it doubles as that count; e.g. 1 left gives "2".
            StarsInfo[3] = "Gangsters Destroyed : " + StarsInfo[4];
            GameController.instance.LevelFinalInfo(StarsInfo);
        }

        public void FinalMessage()
        {
            infoTxtFinal.color = Color.green;
            infoTxtFinal.text = "No one can defeat you! Go to the Parking pad!";
        }

        IEnumerator MissionSuccess(float time)
        {
            // Unlike the coroutines in the other level managers, this one hides the UI and freezes
            // the car before the wait, not after.
            GameObject InGameUIPanel = GameObject.Find("GamePlayUI");
            InGameUIPanel.SetActive(false);

            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;


            yield return new WaitForSeconds(time);
            GameController.instance.MissionAchived();


        }


        public void VideoWatchedSaveMe()
        {


            // Needs at least three entries in AiCars and four in FailedAiCarPos. Each car's
            // currentWaypoint and totalWaypointPassed are set to 0, and the cars take the saved
            // spots in reverse order, so AiCars[0] goes to FailedAiCarPos[2].
            AiCars[0].GetComponent<SAICSmartAICar>().currentWaypoint = 0;
            AiCars[0].GetComponent<SAICSmartAICar>().totalWaypointPassed = 0;
            AiCars[0].transform.position = FailedAiCarPos[2].position;
            AiCars[0].transform.rotation = FailedAiCarPos[2].rotation;
            // With the AI disabled and the body kinematic, each car stays parked until
            // ClickToStartAgain.
            AiCars[0].GetComponent<SAICSmartAICar>().enabled = false;
            AiCars[0].GetComponent<Rigidbody>().isKinematic = true;

            AiCars[1].GetComponent<SAICSmartAICar>().currentWaypoint = 0;
            AiCars[1].GetComponent<SAICSmartAICar>().totalWaypointPassed = 0;
            AiCars[1].transform.position = FailedAiCarPos[1].position;
            AiCars[1].transform.rotation = FailedAiCarPos[1].rotation;
            AiCars[1].GetComponent<SAICSmartAICar>().enabled = false;
            AiCars[1].GetComponent<Rigidbody>().isKinematic = true;

            AiCars[2].GetComponent<SAICSmartAICar>().currentWaypoint = 0;
            AiCars[2].GetComponent<SAICSmartAICar>().totalWaypointPassed = 0;
            AiCars[2].transform.position = FailedAiCarPos[0].position;
            AiCars[2].transform.rotation = FailedAiCarPos[0].rotation;
            AiCars[2].GetComponent<SAICSmartAICar>().enabled = false;
            AiCars[2].GetComponent<Rigidbody>().isKinematic = true;

            Target_Vehicle.GetComponent<Rigidbody>().isKinematic = true;
            // The player car takes the fourth saved spot and is held kinematic the same way.
            Target_Vehicle.transform.position = FailedAiCarPos[3].position;
            Target_Vehicle.transform.rotation = FailedAiCarPos[3].rotation;
            MaxDistance = 0;
            // GangCar is not reset, so cars already destroyed still count on the retry.
            GameController.GameIsEnd = false;
            infoTxtFinal.color = Color.white;
            infoTxtFinal.text = "Follow the Car Again!";
        }
        public void ClickToStartAgain()
        {
            // Undoes VideoWatchedSaveMe's hold for each car: constraints are cleared, the AI is
            // re-enabled and physics are restored, and then the player car is released.
            AiCars[0].GetComponent<SAICSmartAICar>().enabled = true;
            AiCars[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            AiCars[0].GetComponent<Rigidbody>().isKinematic = false;
            AiCars[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            AiCars[1].GetComponent<SAICSmartAICar>().enabled = true;
            AiCars[1].GetComponent<Rigidbody>().isKinematic = false;
            AiCars[2].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            AiCars[2].GetComponent<SAICSmartAICar>().enabled = true;
            AiCars[2].GetComponent<Rigidbody>().isKinematic = false;
            Target_Vehicle.GetComponent<Rigidbody>().isKinematic = false;

        }




    }
}
