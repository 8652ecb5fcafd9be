namespace SensorShared
{
    public static class ReleaseSettings
    {
        /// <summary>When false, the main window stays hidden.</summary>
        public static bool FullDebugMode = false;

        public static string UpdateUrl = "https://zendadex.example/sensor/releases";

        public static string AirbrakeUrl = "https://zendadex.example/api/v3/projects/1/notices";
    }
}
