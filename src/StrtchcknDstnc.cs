using UnityEngine;

public class StrtchcknDstnc : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//As the ai car reaches the starting point start tracking the distance
	void OnTriggerEnter(){
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("ChckntChkDistance",true);
		// Switching off its own box collider makes the start fire once, so later passes never
		// restart tracking.
		gameObject.GetComponent<BoxCollider> ().enabled = false;
	}
}
