using System;
using System.IO;

namespace SensorCore
{
    public static class Logging
    {
        // The startup thread and the UI thread both log.
        private static readonly object FileLock = new object();

        public static bool LoggingEnabled { get; set; }

        public static void Init()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Directories.LogFile));
        }

        public static void Info(string message)
        {
            Write("INFO", message, null);
        }

        public static void Trace(string message)
        {
            Write("TRACE", message, null);
        }

        public static void Error(string message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        public static void Clear()
        {
            lock (FileLock)
            {
                File.WriteAllText(Directories.LogFile, "");
            }
        }

        private static void Write(string level, string message, Exception exception)
        {
            if (!LoggingEnabled)
                return;
            lock (FileLock)
            {
                File.AppendAllText(Directories.LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}{(exception == null ? "" : " " + exception)}{Environment.NewLine}");
            }
        }
    }
}
