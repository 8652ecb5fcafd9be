using System.Reflection;

namespace SensorShared
{
    public static class VersionHelper
    {
        /// <summary>The product name and the program's version.</summary>
        public static string FullTitle => "ZENDADEX Sensor " + (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
    }
}
