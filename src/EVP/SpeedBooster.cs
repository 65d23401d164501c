namespace EVP
{
    /// <summary>
    /// Holds the speed-boost flags; GameManger clears both when the free-drive scene starts.
    /// </summary>
    public class SpeedBooster
    {
        public static bool RollerStunt;
        public static bool SpeedBoost;
    }
}
