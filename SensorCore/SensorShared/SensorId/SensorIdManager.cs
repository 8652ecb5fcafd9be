using System;
using System.IO;
using SensorCore;

namespace SensorShared.SensorId
{
    public static class SensorIdManager
    {
        private static string IdFile => Path.Combine(Directories.AppData, "sensorid");

        /// <summary>The sensor's id, made once and kept in a file.</summary>
        public static string GetAccountId()
        {
            if (!File.Exists(IdFile))
                ResetSensorId();
            return File.ReadAllText(IdFile);
        }

        public static void ResetSensorId()
        {
            Directory.CreateDirectory(Directories.AppData);
            File.WriteAllText(IdFile, Guid.NewGuid().ToString());
        }
    }
}
