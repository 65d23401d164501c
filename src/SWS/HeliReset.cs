using UnityEngine;

namespace SWS
{
    /// <summary>
    /// On the helicopter. Level11Manager and Level16Manager send it DestroyMeOnGameFail after a
    /// save-me video and RestartAfterLevelFail when play starts again.
    /// </summary>
    public class HeliReset : MonoBehaviour
    {
        // The rotor sits on the helicopter's second child's first child, as Gamestater expects.
        void DestroyMeOnGameFail(Transform RestartPoint)
        {
            SetFlying(false);
            transform.position = RestartPoint.position;
            transform.rotation = RestartPoint.rotation;
        }

        void RestartAfterLevelFail(Transform RestartPoint)
        {
            transform.position = RestartPoint.position;
            transform.rotation = RestartPoint.rotation;
            SetFlying(true);
        }

        void SetFlying(bool Flying)
        {
            GetComponent<splineMove>().enabled = Flying;
            transform.GetChild(1).GetChild(0).GetComponent<CopterRotor>().enabled = Flying;
            transform.GetChild(1).GetChild(0).GetComponent<AudioSource>().enabled = Flying;
        }
    }
}
