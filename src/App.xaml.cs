using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using H.NotifyIcon;
using Sensor.Properties;
using SensorCore;

namespace Sensor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public TaskbarIcon AppTrayIcon;

        public App()
        {
            // Error reporting is set up before the handler below is attached, so the handler can
            // send reports from the first unhandled exception on.
            SensorCore.AirbrakeAccess.Init(SensorShared.VersionHelper.FullTitle, SensorShared.SensorId.SensorIdManager.GetAccountId(), SensorSystem.ComputerInfo.WinMajorVersion.ToString(), SensorSystem.ComputerInfo.WinMinorVersion.ToString());
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                Logging.Error("exception " + args.ExceptionObject, null);
                // Sent synchronously so the report finishes inside the handler, before the runtime
                // may end the process.
                var result = AirbrakeAccess.NotifyExceptionSync((Exception)args.ExceptionObject);
                Logging.Error("Exception logged " + result, null);
                MessageBox.Show("An unexpected error occurred. If this keeps happening please contact us via support@zendadex.example", "ZENDADEX Sensor");
            };
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            Logging.LoggingEnabled = true;
            Logging.Init();
            Squirrel.SquirrelAwareApp.HandleEvents(onInitialInstall: version =>
            {
                using (var updateManager = new Squirrel.UpdateManager(SensorShared.ReleaseSettings.UpdateUrl))
                    CreateShortcutForThisExe(updateManager);
            });

            // Program data lives next to the executing assembly. This is set in the constructor,
            // before the main window named in StartupUri is created.
            Directories.ProgramData = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // A failing old-install check is only logged, and startup goes on.
            try
            {
                if (OldVersionHelper.IsOldVersionStillExisting())
                {
                    Logging.Error("Old Sensor version still installed", null);
                    SensorShared.AppStateManager.IsOldVersionStillInstalled = true;
                }
            }
            catch (Exception e)
            {
                Logging.Error("Old sensor detection error", e);
            }
            Logging.Info("initialized.");
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // The key must match the resource in App.xaml, or FindResource throws. Fetching it
            // creates the tray icon.
            AppTrayIcon = (TaskbarIcon)FindResource("TrayIcon");
            AppTrayIcon.ForceCreate(false);
        }

        public static void CreateShortcutForThisExe(Squirrel.IUpdateManager updateManager)
        {
            updateManager.CreateShortcutsForExecutable(
                Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)) + "\\Update.exe",
                Squirrel.ShortcutLocation.Desktop | Squirrel.ShortcutLocation.StartMenu, false, null, null);
        }

        public static void RemoveShortcutForThisExe(Squirrel.IUpdateManager updateManager)
        {
        }


        public static bool ShowTheWelcomeWizard { get; set; }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logging.Error("exception3 ", null);
            MessageBox.Show(e.Exception.ToString() + " " + sender.ToString(), "an unhandeled exception occured3 ");

        }

        private void Exit_OnClick(object sender, RoutedEventArgs e)
        {
            Logging.Info("Exit clicked");
            // Shutdown raises Exit, which App_OnExit logs with the exit code.
            Application.Current.Shutdown();
        }

        private void App_OnExit(object sender, ExitEventArgs e)
        {
            
            Logging.Info("Application exit " + e.ApplicationExitCode);
            
        }

        private void ScreenshotDebug_OnClick(object sender, RoutedEventArgs e)
        {
            Logging.Info("Screenshot Debug toggled");
            // A checkable item has already flipped IsChecked when Click fires, so the new state
            // goes to both the debug setting and the window's checkbox.
            Sensor.MainWindow.Instance.screenshotCheckBox.IsChecked = PUBGSensor.DebugSettings.ScreenshotStorageEnabled = ((MenuItem)e.Source).IsChecked;
        }

        private void Enabled_OnClick(object sender, RoutedEventArgs e)
        {
            SensorMain.Instance.IsSensorEnabled = ((MenuItem)e.Source).IsChecked;
           
        }

        private void ClearLogs_OnClick(object sender, RoutedEventArgs e)
        {
            Logging.Clear();
        }

        private void ResetSensorId_OnClick(object sender, RoutedEventArgs e)
        {
            SensorMain.Instance.ResetSensorId();
        }

        private void AutostartEnabled_OnClick(object sender, RoutedEventArgs e)
        {
            SensorShared.AppDataConfig.Instance.EnableAutoStart = ((MenuItem)e.Source).IsChecked;
        }

        private void Alternate_OnClick(object sender, RoutedEventArgs e)
        {
            SensorShared.AppDataConfig.Instance.AlternateRecognitionMode = ((MenuItem)e.Source).IsChecked;
        }

        private void Website_OnClick(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://zendadex.example");
        }

        private void About_OnClick(object sender, RoutedEventArgs e)
        {
            // Modal: blocks until the window closes.
            new AboutWindow().ShowDialog();
        }
    }
}
