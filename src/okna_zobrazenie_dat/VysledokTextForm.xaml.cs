using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for VysledokTextForm.xaml
    /// </summary>
    public partial class VysledokText : System.Windows.Window
    {
        /// <summary>
        /// Plain window whose vysledokTextBox is filled and shown by the K-means results code.
        /// </summary>
        public VysledokText()
        {
            InitializeComponent();
        }
    }
}
