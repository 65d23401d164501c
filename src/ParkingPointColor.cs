using UnityEngine;

public class ParkingPointColor : MonoBehaviour {

	public Color lerpedColored = Color.white;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// PingPong(Time.time, 1) swings white to yellow and back every two seconds.
		lerpedColored = Color.Lerp(Color.white, Color.yellow, Mathf.PingPong(Time.time, 1));
		GetComponent<MeshRenderer>().material.color = lerpedColored;
	}


}
