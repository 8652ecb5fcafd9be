using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Sensor
{
    /// <summary>
    /// Interaction logic for Baloon.xaml
    /// </summary>
    public partial class Baloon : UserControl
    {
        public Baloon()
        {
            InitializeComponent();
            StatusTextBlock.Text = text;
        }

        private string text;

        public string Text
        {
            get { return null; }
            // Before the text block exists the value is kept in the field; afterwards it goes
            // straight to the text block.
            set
            {
                if (this.StatusTextBlock != null)
                {
                    this.StatusTextBlock.Text = value;
                }else{
                    text = value;
                }
            }
        }

        
    }
}
