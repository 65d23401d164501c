/*
 * Runs a collection mission with two pickups. Start shows the first checkpoint and a 0/2 counter.
 * StartCollection counts each pickup and, at two, points the player to the parking pad.
 * EnableNextPoint ends the mission and rates it by how many were collected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace EVP
{
    public class Level17Manager : MonoBehaviour
    {

        Text infoTxtFinal;
        Text Status1;
        float Timer;
 
        AudioClip otherClip;
        AudioSource audio;


        public GameObject EndParkingPoint;
        public static Level17Manager Instance;

        public GameObject Target_Vehicle;



        public static bool VehicleCol;

        GameObject Status2;
        GameObject ExtraGUI3, ExtraGUI1;

        int stars;
        public Transform[] Chkpnts;
        int CurChekPnt;

        public string[] StarsInfo;

       

        void Awake()
        {
            // Static handle through which other scripts reach StartCollection and EnableNextPoint;
            // it is set in Awake, before any Start runs.
            Instance = this;
        }
        void Start()
        {

           
            infoTxtFinal = GameObject.Find("MainInfoTxt").GetComponent<Text>();

            Status1 = GameObject.Find("Objective1Txt").GetComponent<Text>();
            // The counter text starts at zero of the two pickups.
            Status1.text = ": 0/2";

            ExtraGUI3 = GameObject.Find("ExtraGUI3");
            ExtraGUI1 = GameObject.Find("ExtraGUI1");
            ExtraGUI1.GetComponent<Text>().text = "Stars";
            ExtraGUI3.SetActive(false);

            Status2 = GameObject.Find("Objective2");
            Status2.SetActive(false);
            // CurChekPnt is 0 and nothing here advances it, so only the first checkpoint is ever
            // made visible.
            Chkpnts[CurChekPnt].gameObject.SetActive(true);


            audio = GetComponent<AudioSource>();
            otherClip = (AudioClip)Resources.Load("Audio/PointCollect");
            audio.clip = otherClip;

          


        }

        void Update()
        {
            
        }

       
        public void EnableNextPoint()
        {


            audio.Play();

            GameController.MissionSuccess = true;
            GameObject InGameUIPanel = GameObject.Find("GamePlayUI");
            infoTxtFinal.color = Color.yellow;
            infoTxtFinal.text = "Misssion Completed!";
            Target_Vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            EndParkingPoint.GetComponent<ParkingPointColor>().enabled = false;
            InGameUIPanel.SetActive(false);
            StartCoroutine(MissionSuccess(1.0f));

            
            // Two pickups earn three stars and one earns two; any other count, including zero,
            // gets one.
            if (stars==2)
            {
                StarsInfo[4] = "3";
            }
            else if (stars == 1)
            {
                StarsInfo[4] = "2";
            }
            else
            {
                StarsInfo[4] = "1";
            }


            // StarsInfo needs at least five entries; slot 3 carries the raw pickup count and slot
            // 4 the star rating.
            StarsInfo[3] = "Stars Collected : " + stars.ToString() ;
            GameController.instance.LevelFinalInfo(StarsInfo);
        }

        public void StartCollection()
        {
            // Each call counts one pickup, e.g. the second call makes the text read ": 2/2".
            stars++;
            Status1.text = ": "+stars + "/2";
           
            // The parking prompt appears exactly when the count reaches two; further calls only
            // update the counter.
            if (stars == 2)
            {
                infoTxtFinal.color = Color.green;
                infoTxtFinal.text = "Good Work! Go to the Parking pad!";
            }
           
        }

        IEnumerator MissionSuccess(float time)
        {


            // Waits the given seconds after the completion text before calling MissionAchived.
            yield return new WaitForSeconds(time);
            GameController.instance.MissionAchived();
        
        }

    }
}
