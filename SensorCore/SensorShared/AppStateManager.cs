namespace SensorShared
{
    public static class AppStateManager
    {
        public static bool IsOldVersionStillInstalled { get; set; }
    }
}
