/*
 * Edits the GAP and EKF training parameters kept in the shared vstupneHodnoty. The constructor
 * copies the current values into the text boxes. Each box's change handler parses its text and
 * stores the value, then replaces it with a fixed default when the number falls outside that
 * parameter's range. The button only closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaGAP.xaml
    /// </summary>
    public partial class nastaveniaGAP : System.Windows.Window
    {

        public nastaveniaGAP()
        {
            InitializeComponent();
            pocetIteraciiTextBox.Text = vstupneHodnoty.GAPPocetCyklov.ToString();
            // The format shows at most five decimals, so a stored 0.0000123 is displayed as
            // 0.00001.
            presnostSieteTextBox.Text = vstupneHodnoty.GAPPresnostSiete.ToString("0.#####");
            minVzdialensotTextBox.Text = vstupneHodnoty.GAPMinVzdialenost.ToString();
            maxVzdialenostTextBox.Text = vstupneHodnoty.GAPMaxVzdialenost.ToString();
            zoslabujucaKonstTextBox.Text = vstupneHodnoty.GAPZoslabKonstanta.ToString();
            prekrytieRBFJednotiekTextBox.Text = vstupneHodnoty.GAPPrekryvanieRBFJednotiek.ToString();

            SumTextBox.Text = vstupneHodnoty.EKFSumInitHodnota.ToString();
            KovarianceTextBox.Text = vstupneHodnoty.EKFKovariancnaInitHodnota.ToString();
            NahodnyKrokTextBox.Text = vstupneHodnoty.EKFNahodnyKrok.ToString("0.#####");
        }

        private void presnostSieteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            // A failed parse leaves hodnota at 0, which is below the lower bound here, so
            // unparsable text stores the default 0.001 instead of keeping the old value. The same
            // happens in every handler below, since 0 is out of range for each of them. The text
            // box keeps showing what was typed.
            if (double.TryParse(presnostSieteTextBox.Text, out hodnota))
                vstupneHodnoty.GAPPresnostSiete = hodnota;
            // The accepted range is 0.00001 to 0.1 inclusive; e.g. 0.5 stores 0.001.
            if (hodnota < 0.00001 || hodnota > 0.1)
                vstupneHodnoty.GAPPresnostSiete = 0.001;
        }

        private void minVzdialensotTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(minVzdialensotTextBox.Text, out hodnota))
                vstupneHodnoty.GAPMinVzdialenost = hodnota;
            // The accepted range is above 0 up to 1; outside it the default 0.01 is stored.
            if (hodnota <= 0 || hodnota > 1)
                vstupneHodnoty.GAPMinVzdialenost = 0.01;
        }

        private void maxVzdialenostTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(maxVzdialenostTextBox.Text, out hodnota))
                vstupneHodnoty.GAPMaxVzdialenost = hodnota;
            // Only a lower bound applies: zero or a negative number stores 1.15.
            if (hodnota <= 0)
                vstupneHodnoty.GAPMaxVzdialenost = 1.15;
        }

        private void zoslabujucaKonstTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(zoslabujucaKonstTextBox.Text, out hodnota))
                vstupneHodnoty.GAPZoslabKonstanta = hodnota;
            // The constant must be at least 0.1 and strictly below 1, so entering 1 stores 0.999.
            if (hodnota < 0.1 || hodnota >= 1)
                vstupneHodnoty.GAPZoslabKonstanta = 0.999;
        }

        private void prekrytieRBFJednotiekTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(prekrytieRBFJednotiekTextBox.Text, out hodnota))
                vstupneHodnoty.GAPPrekryvanieRBFJednotiek = hodnota;
            // Overlap is accepted from 0.01 to 0.9; anything else stores 0.5.
            if (hodnota < 0.01 || hodnota > 0.9)
                vstupneHodnoty.GAPPrekryvanieRBFJednotiek = 0.5;
        }

        private void pocetIteraciiTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int hodnota;
            if (int.TryParse(pocetIteraciiTextBox.Text, out hodnota))
                vstupneHodnoty.GAPPocetCyklov = hodnota;
            // Fewer than one cycle, including unparsable text, stores 1.
            if (hodnota < 1)
                vstupneHodnoty.GAPPocetCyklov = 1;
        }

        private void SumTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(SumTextBox.Text, out hodnota))
                vstupneHodnoty.EKFSumInitHodnota = hodnota;
            // Both EKF initial values accept 0.1 to 1, but their defaults differ: 0.5 here and 0.9
            // for the covariance.
            if (hodnota < 0.1 || hodnota > 1)
                vstupneHodnoty.EKFSumInitHodnota = 0.5;
        }

        private void KovarianceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(KovarianceTextBox.Text, out hodnota))
                vstupneHodnoty.EKFKovariancnaInitHodnota = hodnota;
            if (hodnota < 0.1 || hodnota > 1)
                vstupneHodnoty.EKFKovariancnaInitHodnota = 0.9;
        }

        private void NahodnyKrokTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double hodnota;
            if (double.TryParse(NahodnyKrokTextBox.Text, out hodnota))
                vstupneHodnoty.EKFNahodnyKrok = hodnota;
            // The step is accepted above 0 up to 0.1; otherwise 0.00001 is stored.
            if (hodnota <= 0 || hodnota > 0.1)
                vstupneHodnoty.EKFNahodnyKrok = 0.00001;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }

}
