/*
 * Settings window for the neural gas parameters held in vstupneHodnoty. The constructor copies the
 * current values into the text boxes. Each TextChanged handler stores the parsed number at once,
 * then replaces an invalid result with a fixed default. Closing the window only dismisses it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaNeurPlyn.xaml
    /// </summary>
    public partial class nastaveniaNeurPlyn : Window
    {
        public nastaveniaNeurPlyn()
        {
            InitializeComponent();

            //inicializacia textboxou
            maxPocetNeuronovTextBox.Text = vstupneHodnoty.NeurPlynMaxPocetNeuron.ToString();
            parUceniaVNTextBox.Text = vstupneHodnoty.NeurPlynParUceniaVN.ToString();
            parUceniaSNTextBox.Text = vstupneHodnoty.NeurPlynParUceniaSN.ToString();
            lambdaTextBox.Text = vstupneHodnoty.NeurPlynLamda.ToString();
            maxVekTextBox.Text = vstupneHodnoty.NeurPlynMaxVek.ToString();
        }


        private void maxPocetNeuronovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            // If parsing fails, value stays 0, which is below 1, so unparsable text stores 50.
            if (int.TryParse(maxPocetNeuronovTextBox.Text, out value))
                vstupneHodnoty.NeurPlynMaxPocetNeuron = value;

            if (value < 1)
                vstupneHodnoty.NeurPlynMaxPocetNeuron = 50;
        }

        private void parUceniaVNTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(parUceniaVNTextBox.Text, out value))
                vstupneHodnoty.NeurPlynParUceniaVN = value;

            // Accepted range is above 0 up to 1 inclusive. For example, 1.5 is stored first and
            // then replaced by 0.2.
            if (value <= 0 || value > 1)
                vstupneHodnoty.NeurPlynParUceniaVN = 0.2;
        }

        private void parUceniaSNTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(parUceniaSNTextBox.Text, out value))
                vstupneHodnoty.NeurPlynParUceniaSN = value;

            // Same range as the other learning parameter, but the fallback is 0.005.
            if (value <= 0 || value > 1)
                vstupneHodnoty.NeurPlynParUceniaSN = 0.005;
        }

        private void lambdaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            // Lambda is parsed as a whole number, so text such as 2.5 fails to parse, leaves value
            // at 0, and stores 100.
            if (int.TryParse(lambdaTextBox.Text, out value))
                vstupneHodnoty.NeurPlynLamda = value;

            if (value < 1)
                vstupneHodnoty.NeurPlynLamda = 100;
        }

        private void maxVekTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            if (int.TryParse(maxVekTextBox.Text, out value))
                vstupneHodnoty.NeurPlynMaxVek = value;

            // Any age below 1, including unparsable text, becomes 50.
            if (value < 1)
                vstupneHodnoty.NeurPlynMaxVek = 50;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Values were already written while typing, so closing keeps them.
            this.Close();
        }
    }
}
