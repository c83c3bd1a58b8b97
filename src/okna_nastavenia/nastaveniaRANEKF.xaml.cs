/*
 * Settings window for the RAN-EKF parameters kept in the shared static vstupneHodnoty. The
 * constructor copies the current values into text boxes, and each TextChanged handler parses its
 * box and writes the value back, replacing it with a default when it falls outside the allowed
 * range. Text that does not parse leaves hodnota at 0, which every handler treats as out of range,
 * so it also stores the default. The text boxes themselves are never corrected; only the stored
 * values change.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaRANEKF.xaml
    /// </summary>
    public partial class nastaveniaRANEKF : Window
    {
        public nastaveniaRANEKF()
        {
            InitializeComponent();

            pocetIteraciiTextBox.Text = vstupneHodnoty.RANEKFPocetCyklov.ToString();
            // The format shows at most five decimals, so smaller differences are rounded in the
            // box.
            presnostSieteTextBox.Text = vstupneHodnoty.RANEKFPresnostSiete.ToString("0.#####");
            minVzdialensotTextBox.Text = vstupneHodnoty.RANEKFMinVzdialenost.ToString();
            maxVzdialenostTextBox.Text = vstupneHodnoty.RANEKFMaxVzdialenost.ToString();
            zoslabujucaKonstTextBox.Text = vstupneHodnoty.RANEKFZoslabKonstanta.ToString();
            prekrytieRBFJednotiekTextBox.Text = vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek.ToString();
            
            SumTextBox.Text = vstupneHodnoty.EKFSumInitHodnota.ToString();
            KovarianceTextBox.Text = vstupneHodnoty.EKFKovariancnaInitHodnota.ToString();
            NahodnyKrokTextBox.Text = vstupneHodnoty.EKFNahodnyKrok.ToString("0.#####");
        }


        /// <summary>
        /// Parsing uses the current culture's decimal separator.
        /// </summary>
        private void presnostSieteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(presnostSieteTextBox.Text, out hodnota))
                vstupneHodnoty.RANEKFPresnostSiete = hodnota;

            // Allowed range 0.00001 to 0.1, otherwise 0.001.
            if ((hodnota < 0.00001) || (hodnota > 0.1))
                vstupneHodnoty.RANEKFPresnostSiete = 0.001;
        }

        private void minVzdialensotTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(minVzdialensotTextBox.Text, out hodnota))
                vstupneHodnoty.RANEKFMinVzdialenost = hodnota;

            // Allowed range above 0 up to 1, otherwise 0.01.
            if ((hodnota <= 0) || (hodnota > 1))
                vstupneHodnoty.RANEKFMinVzdialenost = 0.01;
        }

        private void maxVzdialenostTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(maxVzdialenostTextBox.Text, out hodnota))
                vstupneHodnoty.RANEKFMaxVzdialenost = hodnota;

            // Any positive value is kept, otherwise 1.15.
            if (hodnota <= 0)
                vstupneHodnoty.RANEKFMaxVzdialenost = 1.15;
        }

        private void zoslabujucaKonstTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(zoslabujucaKonstTextBox.Text, out hodnota))
                vstupneHodnoty.RANEKFZoslabKonstanta = hodnota;

            // Allowed range 0.1 up to but not including 1, otherwise 0.999.
            if ((hodnota < 0.1) || (hodnota >= 1))
                vstupneHodnoty.RANEKFZoslabKonstanta = 0.999;
        }

        private void prekrytieRBFJednotiekTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(prekrytieRBFJednotiekTextBox.Text, out hodnota))
                vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek = hodnota;

            // Allowed range 0.01 to 0.9, otherwise 0.5.
            if ((hodnota < 0.01) || (hodnota > 0.9))
                vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek = 0.5;
        }

        private void pocetIteraciiTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int hodnota;
            if (Int32.TryParse(pocetIteraciiTextBox.Text, out hodnota))
                vstupneHodnoty.RANEKFPocetCyklov = hodnota;

            // Values below 1, including unparsable text, become 1.
            if (hodnota < 1)
                vstupneHodnoty.RANEKFPocetCyklov = 1;
        }

        private void SumTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(SumTextBox.Text, out hodnota))
                vstupneHodnoty.EKFSumInitHodnota = hodnota;

            // Allowed range 0.1 to 1, otherwise 0.5.
            if ((hodnota < 0.1) || (hodnota > 1))
                vstupneHodnoty.EKFSumInitHodnota = 0.5;
        }

        private void KovarianceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(KovarianceTextBox.Text, out hodnota))
                vstupneHodnoty.EKFKovariancnaInitHodnota = hodnota;

            // Same range as the noise value, but the default is 0.9.
            if ((hodnota < 0.1) || (hodnota > 1))
                vstupneHodnoty.EKFKovariancnaInitHodnota = 0.9;
        }

        private void NahodnyKrokTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (Double.TryParse(NahodnyKrokTextBox.Text, out hodnota))
                vstupneHodnoty.EKFNahodnyKrok = hodnota;

            // Allowed range above 0 up to 0.1, otherwise 0.00001.
            if ((hodnota <= 0) || (hodnota > 0.1))
                vstupneHodnoty.EKFNahodnyKrok = 0.00001;
        }

        /// <summary>
        /// Values are already stored while typing, so closing needs no save step.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
