/*
 * Each frame, rebuilds a newline-separated list of installed app names from IAS_Manager and shows
 * it.
 */
using UnityEngine;

public class GetPackageNames : MonoBehaviour
{
    public GUIText SelfText;

    void Update()
    {
        string packageList = string.Empty;
        foreach (var name in IAS_Manager.Instance.InstalledApps)
        {
            packageList += name + "\n";
        }
        SelfText.text = packageList;
    }
}
