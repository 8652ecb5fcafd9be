using System.Windows;
using SensorShared;
using SensorShared.SensorId;

namespace Sensor
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            titleText.Text = VersionHelper.FullTitle;
            sensorIdText.Text = "Sensor id: " + SensorIdManager.GetAccountId();
        }
    }
}
