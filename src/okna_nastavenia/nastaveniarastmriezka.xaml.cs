/*
 * Settings window for the growing grid parameters held in vstupneHodnoty. The constructor shows
 * the current values. Each TextChanged handler stores the parsed number immediately and then swaps
 * an invalid result for a fixed default. The OK button just closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaRastMriezka.xaml
    /// </summary>
    public partial class nastaveniaRastMriezka : Window
    {
        public nastaveniaRastMriezka()
        {
            InitializeComponent();

            //inicializacia textboxou
            maxPocetNeuronovTextBox.Text = vstupneHodnoty.RastMriezMaxPocetNeuron.ToString();
            parUceniaTextBox.Text = vstupneHodnoty.RastMriezParUcenia.ToString();
            SirkaGaussTextBox.Text = vstupneHodnoty.RastMriezSirkaGauss.ToString();
            lambdaRTextBox.Text = vstupneHodnoty.RastMriezLamdaR.ToString();
        }


        private void maxPocetNeuronovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            // Failed parsing leaves value at 0, which fails the check below, so empty or
            // non-numeric input stores 50.
            if (int.TryParse(maxPocetNeuronovTextBox.Text, out value))
                vstupneHodnoty.RastMriezMaxPocetNeuron = value;

            if (value < 1)
                vstupneHodnoty.RastMriezMaxPocetNeuron = 50;
        }

        private void parUceniaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(parUceniaTextBox.Text, out value))
                vstupneHodnoty.RastMriezParUcenia = value;

            // Accepted range is above 0 up to 1. For example, typing 0 or 2 stores 0.05.
            if (value <= 0 || value > 1)
                vstupneHodnoty.RastMriezParUcenia = 0.05;
        }

        private void SirkaGaussTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(SirkaGaussTextBox.Text, out value))
                vstupneHodnoty.RastMriezSirkaGauss = value;

            // Only a lower bound applies: any positive width is kept, and zero or unparsable text
            // gives 0.9.
            if (value <= 0)
                vstupneHodnoty.RastMriezSirkaGauss = 0.9;
        }

        private void lambdaRTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            if (int.TryParse(lambdaRTextBox.Text, out value))
                vstupneHodnoty.RastMriezLamdaR = value;

            // Parsed as a whole number, so decimal text fails to parse and falls back to 30.
            if (value < 1)
                vstupneHodnoty.RastMriezLamdaR = 30;
        }

          private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved here; the handlers have already written every change.
            this.Close();
        }
    }
}
