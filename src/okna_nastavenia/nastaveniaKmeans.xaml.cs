/*
 * Edits the k-means cluster-count settings kept in the shared vstupneHodnoty: either a fixed count
 * or, when the optimisation checkbox is ticked, a minimum and a maximum count. The constructor
 * loads the stored values, and zmenPristupnePolicka enables the boxes that apply and records the
 * checkbox state. The change handlers parse the boxes and fall back to defaults on bad input.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaKmeans.xaml
    /// </summary>
    public partial class nastaveniaKmeans : System.Windows.Window
    {


        public nastaveniaKmeans()
        {
            InitializeComponent();
            pocetKlastrovTextBox.IsEnabled = true;
            optPocetKlastrovCheckBox.IsEnabled = true;
            pocetKlastrovTextBox.Text = vstupneHodnoty.KmeansPocetKlastrov.ToString();
            minPocKlastrovTextBox.Text = vstupneHodnoty.KmeansPocetMinKlastrov.ToString();
            maxPocKlastrovTextBox.Text = vstupneHodnoty.KmeansPocetMaxKlastrov.ToString();
            if (vstupneHodnoty.KmeansOptPocetKlastrovCheckbox)
                optPocetKlastrovCheckBox.IsChecked = true;
            // This runs after the checkbox is set, so the enabled boxes and the stored flag match
            // it.
            zmenPristupnePolicka();
        }

        private void pocetKlastrovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int slKlastrov;
            if (int.TryParse(pocetKlastrovTextBox.Text, out slKlastrov))
                vstupneHodnoty.KmeansPocetKlastrov = slKlastrov;
            // Unparsable text leaves slKlastrov at 0, so both it and any count below 1 store 3.
            if (slKlastrov < 1)
                vstupneHodnoty.KmeansPocetKlastrov = 3;
        }

        private void optPocetKlastrovCheckBox_Click(object sender, RoutedEventArgs e)
        {
            zmenPristupnePolicka();
        }
        private void zmenPristupnePolicka()
        {
            // IsChecked is a nullable bool, so an indeterminate state is treated like unchecked.
            if (optPocetKlastrovCheckBox.IsChecked == true)
            {
                pocetKlastrovTextBox.IsEnabled = false;
                minPocKlastrovTextBox.IsEnabled = true;
                maxPocKlastrovTextBox.IsEnabled = true;
                vstupneHodnoty.KmeansOptPocetKlastrovCheckbox = true;
            }
            else
            {
                pocetKlastrovTextBox.IsEnabled = true;
                minPocKlastrovTextBox.IsEnabled = false;
                maxPocKlastrovTextBox.IsEnabled = false;
                vstupneHodnoty.KmeansOptPocetKlastrovCheckbox = false;
            }
        }

        /// <summary>
        /// Both boxes are parsed again because the check compares the minimum with the maximum; a
        /// maximum that fails to parse keeps its previous stored value.
        /// </summary>
        private void minPocKlastrovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int hodnota, maxHodnota;
            if (int.TryParse(minPocKlastrovTextBox.Text, out hodnota))
                vstupneHodnoty.KmeansPocetMinKlastrov = hodnota;
            if (int.TryParse(maxPocKlastrovTextBox.Text, out maxHodnota))
                vstupneHodnoty.KmeansPocetMaxKlastrov = maxHodnota;
            // An invalid minimum resets the pair to 2 and 7; e.g. min 5 with max 4 gives 2 and 7
            // instead of keeping the 5.
            if (hodnota < 2 || hodnota >= vstupneHodnoty.KmeansPocetMaxKlastrov)
            {
                vstupneHodnoty.KmeansPocetMinKlastrov = 2;
                vstupneHodnoty.KmeansPocetMaxKlastrov = 7;
            }
        }

        private void maxPocKlastrovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int hodnota, minHodnota;
            if (int.TryParse(maxPocKlastrovTextBox.Text, out hodnota))
                vstupneHodnoty.KmeansPocetMaxKlastrov = hodnota;
            if (int.TryParse(minPocKlastrovTextBox.Text, out minHodnota))
                vstupneHodnoty.KmeansPocetMinKlastrov = minHodnota;
            // This also resets when the stored minimum is below 2, so a bad minimum entered
            // earlier is corrected here too; e.g. max 3 with min 3 becomes 2 and 7.
            if (hodnota < 2 || hodnota <= vstupneHodnoty.KmeansPocetMinKlastrov || vstupneHodnoty.KmeansPocetMinKlastrov < 2)
            {
                vstupneHodnoty.KmeansPocetMinKlastrov = 2;
                vstupneHodnoty.KmeansPocetMaxKlastrov = 7;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }

}
