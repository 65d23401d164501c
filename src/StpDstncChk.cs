using UnityEngine;

public class StpDstncChk : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//as the ai reaches the end point stop tracking the distance
	void OnTriggerEnter(){
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("ChckntChkDistance",false);
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("FinalMessage");
		// Only the AI controller is disabled here; the rigidbody is left free, so the car can keep
		// rolling.
		GameObject.FindGameObjectWithTag ("CarAi").GetComponent<SAICSmartAICar> ().enabled = false;
	}
}
