// Stand-in for the AdColony rewarded-video plug-in (global AdColony): a video is available only in
// a zone that the last Configure call named; showing one prints that it plays.
using System;
using UnityEngine;

public static class AdColony
{
    static string[] zones = new string[0];

    public static void Configure(string version, string appId, params string[] zoneIds) { zones = zoneIds; }

    public static bool IsV4VCAvailable(string zoneId) { return Array.IndexOf(zones, zoneId) >= 0; }

    public static void ShowV4VC(bool postPopup, string zoneId) { Debug.Log("AdColony: rewarded video plays in zone " + zoneId); }

    public static void OfferV4VC(bool postPopup, string zoneId) { Debug.Log("AdColony: rewarded video offered in zone " + zoneId); }
}
