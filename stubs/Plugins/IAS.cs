// Stand-in for the in-app cross-promotion plug-in (global IAS_Manager, IAS_Handler): the device's
// installed apps are a list the host fills; the banner calls print a line.
using System.Collections.Generic;
using UnityEngine;

public class IAS_Manager
{
    public static IAS_Manager Instance { get; } = new IAS_Manager();

    /// <summary>Package names the device reports; empty until the host adds some.</summary>
    public List<string> InstalledApps { get; } = new List<string>();

    public void ResetMainBanners() { Debug.Log("IAS: main banners reset"); }
}

public class IAS_Handler
{
    public static IAS_Handler hInstance { get; } = new IAS_Handler();

    public void LoadTexture() { Debug.Log("IAS: banner texture loaded"); }
}
