using System.IO;

namespace SensorCore
{
    public static class OldVersionHelper
    {
        public static bool IsOldVersionStillExisting()
        {
            return Directory.Exists(Directories.OldVersion);
        }
    }
}
