using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;
using SensorCore;
using Sensor.Properties;
using SensorShared;
using SensorSystem;

namespace Sensor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set by the constructor so the tray menu handlers in App can reach this window. A second
        /// window would replace it.
        /// </summary>
        public static MainWindow Instance;
        private DispatcherTimer _timer;
        private bool _firstCall = true;
        DateTime _lastForcedGcCall = DateTime.Now;
        private SensorMain _sensorMain = new SensorMain();


        public MainWindow()
        {
            Instance = this;
            InitializeComponent();

            // The window is hidden in XAML; only full debug mode shows it.
            if (ReleaseSettings.FullDebugMode)
                Visibility = Visibility.Visible;

            Init();
            }

        public DispatcherTimer Timer
        {
            get
            {
                return _timer;
            }
        }

        private void Init()
        {
            // The splash stays on the UI thread while startup work runs on a background thread,
            // which will not keep the process alive on exit.
            SplashScreen splash = new SplashScreen();

            //Startup the splash
            splash.Show();

            //Set the label
            splash.SetLabel("Please wait...");

            //Start a new thread to do some work and set the label
            new Thread(() =>
            {
                _sensorMain.CheckForAlreadyRunning();
                splash.SetLabel("Checking for updates..");
                UpdateChecker.CheckForUpdates(stateString =>
                {
                    splash.SetLabel(stateString);
                });
                splash.SetLabel("Sensor started. Heading to system tray");

                //bool that tells you if the wizard is shown or not
                var directShowDialog = false;
                // When a dialog is about to appear, the splash closes at once instead of after the
                // delay below, so the two do not overlap.
                if (_sensorMain.WillDirectlyShowDialog)
                {
                    directShowDialog = true;
                    //Use the dispatcher to close splash on the main thread
                    splash.Dispatcher.Invoke(() => splash.Close());
                }
                // Invoke blocks until the loop is running, and the DispatcherTimer created there
                // must belong to the UI thread's dispatcher.
                this.Dispatcher.Invoke(() => StartMainLoop());

                if (!directShowDialog)
                {
                    Thread.Sleep(2000);
                    //Use the dispatcher to close splash on the main thread
                    splash.Dispatcher.Invoke(() => splash.Close());
                }
            })

            { IsBackground = true }.Start();
        }


        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void StartMainLoop()
        {
            // Bootstrap finishes before the first tick is scheduled.
            _sensorMain.StartBootstrap();
            _timer = new System.Windows.Threading.DispatcherTimer();
            _timer.Tick += new EventHandler(DispatcherTimer_Tick);
            // 300 ms gives about three ticks a second. Ticks run on the UI thread, so a slow tick
            // delays the next.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 300);
            _timer.Start();
        }

        BitmapImage BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                // OnLoad decodes during EndInit, so the image survives the stream being disposed
                // when the using block ends.
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
         
            double takenTimeInMs;
            if (_sensorMain.DoMainLoopTick(out takenTimeInMs))
            {
                Logging.Trace("Finish Tick successfull");

                if (ReleaseSettings.FullDebugMode)
                {
                    var outputImage = _sensorMain.GameManager.GetOffScreenImage();
                    if (outputImage != null)
                    {
                        pictureBox1.Source = null;
                        pictureBox1.Source = BitmapToImageSource(outputImage);
                        // Shown at 60 % size, e.g. 1920 × 1080 becomes 1152 × 648; the window
                        // takes the same size.
                        pictureBox1.Width = pictureBox1.Source.Width * 0.6;
                        pictureBox1.Height = pictureBox1.Source.Height * 0.6;
                        pictureBox1.Margin = new Thickness(0, 0, 0, 0);
                        Width = pictureBox1.Width;
                        Height = pictureBox1.Height;

                        textBoxDetails.Text = _sensorMain.GameManager.GetFullDebugString();
                        textBoxDetails.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                Logging.Trace("Finish Tick unsuccessfull");
            }
            if (PUBGSensor.DebugSettings.FakeMode)
            {
                _sensorMain.GameManager.LoadFakeImage();
                // The interval is changed only on the first fake-mode tick; later ticks keep it.
                if (_firstCall)
                {
                    _timer.Interval = new TimeSpan(0, 0, 0, 0, PUBGSensor.DebugSettings.IsFakeGame ? PUBGSensor.DebugSettings.FakeGameTimePerFrameInMs : PUBGSensor.DebugSettings.FakeTimePerFrameInMs);
                    _firstCall = false;
                }
            }

            if (ReleaseSettings.FullDebugMode)
            {
                Title = takenTimeInMs + " ms";
            }
        }
    }
}
