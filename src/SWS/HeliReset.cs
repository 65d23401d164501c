using UnityEngine;

namespace SWS
{
    /// <summary>
    /// On the helicopter. Level11Manager and Level16Manager send it DestroyMeOnGameFail after a
    /// save-me video and RestartAfterLevelFail when play starts again.
    /// </summary>
    public class HeliReset : MonoBehaviour
    {
        void DestroyMeOnGameFail(Transform RestartPoint)
        {
            PlaceAt(RestartPoint, false);
        }

        void RestartAfterLevelFail(Transform RestartPoint)
        {
            PlaceAt(RestartPoint, true);
        }

        // Puts the helicopter at the point, then stops or starts its path, its rotor and the
        // rotor's sound. The rotor sits on the helicopter's second child's first child, as
        // Gamestater expects.
        void PlaceAt(Transform RestartPoint, bool Flying)
        {
            transform.position = RestartPoint.position;
            transform.rotation = RestartPoint.rotation;
            GetComponent<splineMove>().enabled = Flying;
            transform.GetChild(1).GetChild(0).GetComponent<CopterRotor>().enabled = Flying;
            transform.GetChild(1).GetChild(0).GetComponent<AudioSource>().enabled = Flying;
        }
    }
}
