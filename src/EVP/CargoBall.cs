using UnityEngine;

namespace EVP
{
    /// <summary>
    /// On each cargo ball. A ball that hits the ground is reported once to the level manager, then
    /// the script turns itself off; Level21Manager enables it again after a save-me video.
    /// </summary>
    public class CargoBall : MonoBehaviour
    {
        void OnCollisionEnter(Collision Col)
        {
            // Collision messages also reach disabled scripts, so the enabled check makes each fall
            // count once.
            if (enabled && Col.gameObject.tag == "Ground")
            {
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("BallGroundCol");
                enabled = false;
            }
        }
    } // End of Script
}
