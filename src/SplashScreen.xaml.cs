using System.Windows;

namespace Sensor
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        public void SetLabel(string text)
        {
            // MainWindow calls this from its startup thread as well.
            Dispatcher.Invoke(() => label.Text = text);
        }
    }
}
