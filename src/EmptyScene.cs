/*
 * Loads the CarRcMenu scene as soon as this object starts.
 */
using UnityEngine;

public class EmptyScene : MonoBehaviour {
    void Start()
    {
        Application.LoadLevel("CarRcMenu");
    }
	void Update () {
	
	}
}
