using UnityEngine;

namespace EVP
{
    /// <summary>
    /// The menu's vehicle buttons. The chosen name is static so it survives the scene load;
    /// GameManger activates the CurVehicel entry of that name.
    /// </summary>
    public class SelectionMenu : MonoBehaviour
    {
        public static string SelectedVehicle;

        public void SelectVehicle(string VehicleName)
        {
            SelectedVehicle = VehicleName;
        }
    }
}
