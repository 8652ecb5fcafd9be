using System;
using System.IO;

namespace SensorCore
{
    public static class Directories
    {
        /// <summary>The exe's folder; App sets it.</summary>
        public static string ProgramData { get; set; }

        /// <summary>The user's folder for settings, sensor id, log and screenshots.</summary>
        public static string AppData { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZENDADEX Sensor");

        public static string LogFile => Path.Combine(AppData, "sensor.log");

        public static string Screenshots => Path.Combine(AppData, "screenshots");

        public static string FakeImages => Path.Combine(ProgramData, "fake");

        public static string OldVersion => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "ZENDADEX Sensor");
    }
}
