using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for vstupForm.xaml
    /// </summary>
    public partial class vstupForm : Window
    {
        /// <summary>
        /// All content comes from the markup loaded by InitializeComponent.
        /// </summary>
        public vstupForm()
        {
            InitializeComponent();
        }
    }
}
