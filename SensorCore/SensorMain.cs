using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using PUBGSensor;
using SensorShared;
using SensorShared.SensorId;

namespace SensorCore
{
    public class SensorMain
    {
        /// <summary>Set by the constructor, so App's tray handlers reach the one MainWindow made.</summary>
        public static SensorMain Instance;

        // Held for as long as the process runs.
        private static Mutex _runningMutex;

        public SensorMain()
        {
            Instance = this;
        }

        public bool IsSensorEnabled { get; set; } = true;

        public GameManager GameManager { get; private set; }

        public bool WillDirectlyShowDialog => AppStateManager.IsOldVersionStillInstalled;

        public void CheckForAlreadyRunning()
        {
            bool createdNew;
            _runningMutex = new Mutex(false, "ZENDADEX Sensor", out createdNew);
            if (createdNew)
                return;
            Logging.Info("Sensor is already running");
            MessageBox.Show("The Sensor is already running.", "ZENDADEX Sensor");
            Environment.Exit(0);
        }

        public void StartBootstrap()
        {
            GameManager = new GameManager();
            if (WillDirectlyShowDialog)
                MessageBox.Show("An old version of the Sensor is still installed. Please uninstall it.", "ZENDADEX Sensor");
        }

        public bool DoMainLoopTick(out double takenTimeInMs)
        {
            var stopwatch = Stopwatch.StartNew();
            var processed = IsSensorEnabled && GameManager.ProcessFrame();
            takenTimeInMs = stopwatch.Elapsed.TotalMilliseconds;
            return processed;
        }

        public void ResetSensorId()
        {
            SensorIdManager.ResetSensorId();
            Logging.Info("Sensor id reset");
        }
    }
}
