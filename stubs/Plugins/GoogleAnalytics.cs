// Stand-in for the Google Analytics plug-in (global GoogleAnalytics): the scene's instance prints
// each screen name it is given instead of sending it.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Debug.Log("GoogleAnalytics: screen " + title); }
}
