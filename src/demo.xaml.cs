using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for demo.xaml
    /// </summary>
    public partial class Demo : Window
    {
        /// <summary>
        /// Window with no logic beyond loading its XAML layout.
        /// </summary>
        public Demo()
        {
            InitializeComponent();
        }
    }
}
