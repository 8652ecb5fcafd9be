// Stand-in for Squirrel (squirrel.windows), which is not served here. It holds only the members
// that the Sensor calls: it finds a newer release in RELEASES and writes shortcuts, but installing
// a release is Update.exe's work and is not done here.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace Squirrel
{
    [Flags]
    public enum ShortcutLocation
    {
        StartMenu = 1,
        Desktop = 2
    }

    public class ReleaseEntry
    {
        public Version Version { get; set; }
    }

    public interface IUpdateManager : IDisposable
    {
        Task<ReleaseEntry> UpdateApp();
        void CreateShortcutsForExecutable(string exeName, ShortcutLocation locations, bool updateOnly, string programArguments, string icon);
    }

    public class UpdateManager : IUpdateManager
    {
        private readonly string _urlOrPath;

        public UpdateManager(string urlOrPath)
        {
            _urlOrPath = urlOrPath;
        }

        /// <summary>
        /// Reads RELEASES (one version a line) and gives the newest version above the running one,
        /// else null.
        /// </summary>
        public async Task<ReleaseEntry> UpdateApp()
        {
            string releases;
            using (var client = new WebClient())
            {
                releases = await client.DownloadStringTaskAsync(_urlOrPath.TrimEnd('/', '\\') + "/RELEASES");
            }
            var current = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(0, 0);
            var newest = releases.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => new Version(line.Trim())).Where(version => version > current).Max();
            return newest == null ? null : new ReleaseEntry { Version = newest };
        }

        /// <summary>
        /// Writes an internet shortcut to exeName, a full path or one relative to the install root
        /// (the parent of the app's folder), into each folder that the flags name.
        /// </summary>
        public void CreateShortcutsForExecutable(string exeName, ShortcutLocation locations, bool updateOnly, string programArguments, string icon)
        {
            var root = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
            var target = new Uri(Path.Combine(root, exeName)).AbsoluteUri;
            foreach (var location in new[] { ShortcutLocation.Desktop, ShortcutLocation.StartMenu }.Where(l => locations.HasFlag(l)))
            {
                var folder = Environment.GetFolderPath(location == ShortcutLocation.Desktop ? Environment.SpecialFolder.DesktopDirectory : Environment.SpecialFolder.StartMenu);
                File.WriteAllText(Path.Combine(folder, Path.GetFileNameWithoutExtension(exeName) + ".url"), "[InternetShortcut]\r\nURL=" + target + "\r\n");
            }
        }

        public void Dispose()
        {
        }
    }

    public static class SquirrelAwareApp
    {
        /// <summary>
        /// When the process was started as "--squirrel-install version", calls onInitialInstall
        /// with that version and ends the process.
        /// </summary>
        public static void HandleEvents(Action<Version> onInitialInstall)
        {
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 2 && args[1] == "--squirrel-install")
            {
                onInitialInstall(new Version(args[2]));
                Environment.Exit(0);
            }
        }
    }
}
