using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PUBGSensor;
using Xunit;

// The tests share the app's static settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SensorCore.Tests
{
    /// <summary>Points the app's folders at a new temporary folder for each test.</summary>
    public abstract class TempFolders : IDisposable
    {
        protected TempFolders()
        {
            Directories.AppData = Path.Combine(Path.GetTempPath(), "sensor-tests", Guid.NewGuid().ToString());
            Directories.ProgramData = Path.Combine(Directories.AppData, "program");
            Logging.LoggingEnabled = true;
            Logging.Init();
        }

        /// <summary>Writes one image a size into the fake folder and starts a SensorMain in fake mode.</summary>
        protected static SensorMain StartWithFakeImages(params Size[] sizes)
        {
            Directory.CreateDirectory(Directories.FakeImages);
            for (var i = 0; i < sizes.Length; i++)
                using (var image = new Bitmap(sizes[i].Width, sizes[i].Height))
                    image.Save(Path.Combine(Directories.FakeImages, $"fake{i}.png"), ImageFormat.Png);
            DebugSettings.FakeMode = true;
            var sensorMain = new SensorMain();
            sensorMain.StartBootstrap();
            return sensorMain;
        }

        public void Dispose()
        {
            DebugSettings.FakeMode = false;
            DebugSettings.ScreenshotStorageEnabled = false;
        }
    }
}
