using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PUBGSensor;
using SensorShared;
using Xunit;

namespace SensorCore.Tests
{
    public class MainLoopTests : TempFolders
    {
        [Fact]
        public void FakeFramesGoThroughTheMainLoop()
        {
            var sensorMain = StartWithFakeImages(new Size(4, 3), new Size(6, 5));
            var gameManager = sensorMain.GameManager;
            double takenTimeInMs;
            Assert.False(sensorMain.DoMainLoopTick(out takenTimeInMs));

            gameManager.LoadFakeImage();
            Assert.True(sensorMain.DoMainLoopTick(out takenTimeInMs));
            Assert.Equal(new Size(4, 3), gameManager.GetOffScreenImage().Size);
            Assert.Contains("fake0.png", gameManager.GetFullDebugString());

            gameManager.LoadFakeImage();
            DebugSettings.ScreenshotStorageEnabled = true;
            Assert.True(sensorMain.DoMainLoopTick(out takenTimeInMs));
            Assert.Equal(new Size(6, 5), gameManager.GetOffScreenImage().Size);
            Assert.Contains("fake1.png", gameManager.GetFullDebugString());
            Assert.Single(Directory.GetFiles(Directories.Screenshots, "*.png"));

            gameManager.LoadFakeImage();
            Assert.True(sensorMain.DoMainLoopTick(out takenTimeInMs));
            Assert.Contains("fake0.png", gameManager.GetFullDebugString());

            sensorMain.IsSensorEnabled = false;
            Assert.False(sensorMain.DoMainLoopTick(out takenTimeInMs));
        }

        [Fact]
        public void AnEmptyFakeFolderGivesNoFrame()
        {
            var sensorMain = StartWithFakeImages();
            sensorMain.GameManager.LoadFakeImage();
            double takenTimeInMs;
            Assert.False(sensorMain.DoMainLoopTick(out takenTimeInMs));
        }

        [Fact]
        public void UpdateCheckReportsTheNewVersionOrTheFailure()
        {
            var releases = Path.Combine(Directories.AppData, "releases");
            Directory.CreateDirectory(releases);
            File.WriteAllText(Path.Combine(releases, "RELEASES"), "0.1.0\n999.2.0\n999.1.0\n");
            var states = new List<string>();

            ReleaseSettings.UpdateUrl = releases;
            UpdateChecker.CheckForUpdates(states.Add);
            ReleaseSettings.UpdateUrl = Path.Combine(Directories.AppData, "missing");
            UpdateChecker.CheckForUpdates(states.Add);

            Assert.Equal(new[] { "Sensor updated to 999.2.0", "Update check failed" }, states);
            Assert.Contains("ERROR Update check failed", File.ReadAllText(Directories.LogFile));
        }
    }
}
