// Stand-in for the AdMob ad plug-in (global AdmobAd): no ad network; each call prints what the
// network would do. Like the plug-in, it reports a loaded interstitial in PlayerPrefs:
// "Interstitial Ready" is 1 once one loads and 0 once it is shown, and that key is its only state.
using UnityEngine;

public class AdmobAd
{
    public enum AdLayout { Middle_Left }

    const string ReadyKey = "Interstitial Ready";
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    public void LoadBannerAd(Vector2 position, AdLayout layout) { Debug.Log("AdMob: banner loaded at " + layout); }

    public void DestroyBannerAd() { Debug.Log("AdMob: banner destroyed"); }

    /// <summary>Loading again while one is loaded changes nothing.</summary>
    public void LoadInterstitialAd(bool hidden)
    {
        if (PlayerPrefs.GetInt(ReadyKey, 0) == 1) return;
        PlayerPrefs.SetInt(ReadyKey, 1);
        Debug.Log("AdMob: interstitial loaded");
    }

    /// <summary>Shows only what was loaded; each loaded interstitial shows once.</summary>
    public void ShowInterstitialAd()
    {
        if (PlayerPrefs.GetInt(ReadyKey, 0) != 1) return;
        PlayerPrefs.SetInt(ReadyKey, 0);
        Debug.Log("AdMob: interstitial shown");
    }
}
