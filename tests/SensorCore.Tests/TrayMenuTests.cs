using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Microsoft.Win32;
using SensorShared;
using SensorShared.SensorId;
using Xunit;

namespace SensorCore.Tests
{
    public class TrayMenuTests : TempFolders
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        [Fact]
        public void AutostartWritesTheRunValueAndKeepsTheSetting()
        {
            AppDataConfig.Instance.EnableAutoStart = true;
            using (var run = Registry.CurrentUser.OpenSubKey(RunKey))
                Assert.Equal("\"" + Path.Combine(Directories.ProgramData, "Sensor.exe") + "\"", run.GetValue("ZENDADEX Sensor"));
            Assert.True(StoredConfig().EnableAutoStart);

            AppDataConfig.Instance.EnableAutoStart = false;
            using (var run = Registry.CurrentUser.OpenSubKey(RunKey))
                Assert.Null(run.GetValue("ZENDADEX Sensor"));
            Assert.False(StoredConfig().EnableAutoStart);
        }

        [Fact]
        public void AlternateRecognitionModeShowsInTheDebugString()
        {
            var sensorMain = StartWithFakeImages(new Size(2, 2));
            sensorMain.GameManager.LoadFakeImage();
            double takenTimeInMs;
            sensorMain.DoMainLoopTick(out takenTimeInMs);

            AppDataConfig.Instance.AlternateRecognitionMode = true;
            Assert.Contains("alternate recognition mode", sensorMain.GameManager.GetFullDebugString());
            AppDataConfig.Instance.AlternateRecognitionMode = false;
            Assert.DoesNotContain("alternate recognition mode", sensorMain.GameManager.GetFullDebugString());
        }

        [Fact]
        public void ResetSensorIdGivesANewId()
        {
            new SensorMain();
            var before = SensorIdManager.GetAccountId();
            SensorMain.Instance.ResetSensorId();
            Assert.NotEqual(before, SensorIdManager.GetAccountId());
        }

        private static AppDataConfig StoredConfig()
        {
            using (var stream = File.OpenRead(Path.Combine(Directories.AppData, "config.xml")))
                return (AppDataConfig)new DataContractSerializer(typeof(AppDataConfig)).ReadObject(stream);
        }
    }
}
