using System;
using SensorShared;
using Squirrel;

namespace SensorCore
{
    public static class UpdateChecker
    {
        /// <summary>Blocks while the update runs; a failure is logged and startup goes on.</summary>
        public static void CheckForUpdates(Action<string> reportState)
        {
            try
            {
                using (var updateManager = new UpdateManager(ReleaseSettings.UpdateUrl))
                {
                    var release = updateManager.UpdateApp().Result;
                    reportState(release == null ? "Sensor is up to date" : "Sensor updated to " + release.Version);
                }
            }
            catch (Exception e)
            {
                Logging.Error("Update check failed", e);
                reportState("Update check failed");
            }
        }
    }
}
