/*
 * Result window whose constructor only builds its XAML content; callers set the title, draw on its
 * plotter and show it.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for VysledokForm.xaml
    /// </summary>
    public partial class VysledokForm : Window
    {
        public VysledokForm()
        {
            InitializeComponent();
        }
    }
}
