/*
 * Settings window for the Kohonen grid. It shows the stored width, height and iteration count and
 * writes each edit back to vstupneHodnoty, replacing invalid values with defaults.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaKohonen.xaml
    /// </summary>
    public partial class nastaveniaKohonen : Window
    {
        public nastaveniaKohonen()
        {
            InitializeComponent();

            sirkaMriezkyTextBox.Text = vstupneHodnoty.KohonenSirkaMriezky.ToString();
            vyskaMriezkyTextBox.Text = vstupneHodnoty.KohonenVyskaMriezky.ToString();
            pocetIteraciiTextBox.Text = vstupneHodnoty.KohonenPocetIteracii.ToString();
        }

        private void sirkaMriezkyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num;
            if (int.TryParse(sirkaMriezkyTextBox.Text, out num)) vstupneHodnoty.KohonenSirkaMriezky = num;

            // Allowed range is 1–25, otherwise 5. A failed parse leaves num at 0, so it also gives
            // 5.
            if (num < 1 || num > 25) vstupneHodnoty.KohonenSirkaMriezky = 5;
        }

        private void vyskaMriezkyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num;
            if (int.TryParse(vyskaMriezkyTextBox.Text, out num)) vstupneHodnoty.KohonenVyskaMriezky = num;

            if (num < 1 || num > 25) vstupneHodnoty.KohonenVyskaMriezky = 5;
        }

        private void pocetIteraciiTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num;
            if (int.TryParse(pocetIteraciiTextBox.Text, out num)) vstupneHodnoty.KohonenPocetIteracii = num;

            // Allowed range is 1–100000, otherwise 5000; unparsable text also gives 5000.
            if (num < 1 || num > 100000) vstupneHodnoty.KohonenPocetIteracii = 5000;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
