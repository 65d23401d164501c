using UnityEngine;

public class StopCheckingDistance : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//As the ai car reaches the end point stop tracking the distance
	void OnTriggerEnter(){
		// With no Collider parameter, any object entering the trigger runs this.
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("ChckntChkDistance",false);
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("FinalMessage");
		// Disabling the AI script stops its driving; freezing every rigidbody constraint below
		// also stops the car's remaining momentum.
		GameObject.FindGameObjectWithTag ("AiCar").GetComponent<SAICSmartAICar> ().enabled = false;
		GameObject.FindGameObjectWithTag ("AiCar").GetComponent<Rigidbody> ().constraints=RigidbodyConstraints.FreezeAll;
	}
}
