// Stand-in for the AdMob ad plug-in (global AdmobAd): no ad network; each call prints what the
// network would do. It never writes PlayerPrefs, so "Interstitial Ready" stays unset unless a test
// sets it.
using UnityEngine;

public class AdmobAd
{
    public enum AdLayout { Middle_Left }

    static readonly AdmobAd instance = new AdmobAd();
    bool interstitialLoaded;

    public static AdmobAd Instance() { return instance; }

    public void LoadBannerAd(Vector2 position, AdLayout layout) { Debug.Log("AdMob: banner loaded at " + layout); }

    public void DestroyBannerAd() { Debug.Log("AdMob: banner destroyed"); }

    /// <summary>Loading again while one is loaded changes nothing.</summary>
    public void LoadInterstitialAd(bool hidden)
    {
        if (interstitialLoaded) return;
        interstitialLoaded = true;
        Debug.Log("AdMob: interstitial loaded");
    }

    /// <summary>Shows only what was loaded; each loaded interstitial shows once.</summary>
    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Debug.Log("AdMob: interstitial shown");
    }
}
