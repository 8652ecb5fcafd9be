using System;

namespace SensorSystem
{
    public static class ComputerInfo
    {
        public static int WinMajorVersion => Environment.OSVersion.Version.Major;

        public static int WinMinorVersion => Environment.OSVersion.Version.Minor;
    }
}
