/*
 * Settings window for the EMRAN and EKF parameters stored in vstupneHodnoty. The constructor fills
 * each text box from the current stored value. Each TextChanged handler writes the parsed number
 * straight back, so the settings change while the user types and nothing needs confirming. Every
 * handler follows the same order: try to parse, store the result, then overwrite any out-of-range
 * result with a fixed default. The button only closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaEMRAN.xaml
    /// </summary>
    public partial class nastaveniaEMRAN : Window
    {
        public nastaveniaEMRAN()
        {
            InitializeComponent();

            //inicializacia textboxou
            pocetIteraciiTextBox.Text = vstupneHodnoty.EMRANPocetCyklov.ToString();
            // The 0.##### format keeps at most five decimals. For example, 0.001 shows as 0.001,
            // but 0.0000012 would show as 0.
            presnostSieteTextBox.Text = vstupneHodnoty.EMRANPresnostSiete.ToString("0.#####");
            minVzdialensotTextBox.Text = vstupneHodnoty.EMRANMinVzdialenost.ToString();
            maxVzdialenostTextBox.Text = vstupneHodnoty.EMRANMaxVzdialenost.ToString();
            zoslabujucaKonstTextBox.Text = vstupneHodnoty.EMRANZoslabKonstanta.ToString();
            prekrytieRBFJednotiekTextBox.Text = vstupneHodnoty.EMRANPrekryvanieRBFJednotiek.ToString();

           
            // These EKF values share vstupneHodnoty with the EMRAN ones above, so this window
            // edits both groups at once.
            SumTextBox.Text = vstupneHodnoty.EKFSumInitHodnota.ToString();
            KovarianceTextBox.Text = vstupneHodnoty.EKFKovariancnaInitHodnota.ToString();
            NahodnyKrokTextBox.Text = vstupneHodnoty.EKFNahodnyKrok.ToString("0.#####");
            MPosuvneOknoTextBox.Text = vstupneHodnoty.EMRANPosuvneOknoM.ToString();
            ErmsTextBox.Text = vstupneHodnoty.EMRANErms.ToString("0.#####");
            NPosuvneOknoTextBox.Text = vstupneHodnoty.EMRANPosuvneOknoN.ToString();
            deltaTextBox.Text = vstupneHodnoty.EMRANDelta.ToString("0.#####");

        }


        private void presnostSieteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            // When parsing fails, TryParse leaves value at 0, and the range check below then
            // rejects it, so text that is empty or not a number stores the default. Example:
            // typing 0.5 first stores 0.5, then the check replaces it with 0.001.
            if (double.TryParse(presnostSieteTextBox.Text, out value))
                vstupneHodnoty.EMRANPresnostSiete = value;

            // The check runs after the store, so the default overwrites the stored value. The text
            // box itself still shows what the user typed.
            if (value < 0.00001 || value > 0.1)
                vstupneHodnoty.EMRANPresnostSiete = 0.001;
        }

        private void minVzdialensotTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(minVzdialensotTextBox.Text, out value))
                vstupneHodnoty.EMRANMinVzdialenost = value;

            // Accepted range is above 0 up to 1 inclusive. An empty box gives 0, which falls back
            // to 0.01.
            if (value <= 0 || value > 1)
                vstupneHodnoty.EMRANMinVzdialenost = 0.01;
        }

        private void maxVzdialenostTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(maxVzdialenostTextBox.Text, out value))
                vstupneHodnoty.EMRANMaxVzdialenost = value;

            // Only a lower bound is checked, so any positive value is kept. Zero, negatives and
            // unparsable text give 1.15.
            if (value <= 0 )
                vstupneHodnoty.EMRANMaxVzdialenost = 1.15;
        }

        private void zoslabujucaKonstTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(zoslabujucaKonstTextBox.Text, out value))
                vstupneHodnoty.EMRANZoslabKonstanta = value;

            // Accepted range is 0.1 up to but not including 1, so typing exactly 1 stores 0.999.
            if (value < 0.1 || value >= 1)
                vstupneHodnoty.EMRANZoslabKonstanta = 0.999;
        }

        private void prekrytieRBFJednotiekTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(prekrytieRBFJednotiekTextBox.Text, out value))
                vstupneHodnoty.EMRANPrekryvanieRBFJednotiek = value;

            // Accepted range is 0.01 to 0.9 inclusive. For example, 0.95 is replaced by 0.5.
            if (value < 0.01 || value > 0.9)
                vstupneHodnoty.EMRANPrekryvanieRBFJednotiek = 0.5;
        }

        private void pocetIteraciiTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            if (int.TryParse(pocetIteraciiTextBox.Text, out value))
                vstupneHodnoty.EMRANPocetCyklov = value;

            // Zero, negative or unparsable counts become 1, the smallest allowed count.
            if (value < 1)
                vstupneHodnoty.EMRANPocetCyklov = 1;
        }

        private void MPosuvneOknoTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            if (int.TryParse(MPosuvneOknoTextBox.Text, out value))
                vstupneHodnoty.EMRANPosuvneOknoM = value;

            // Window sizes accept whole numbers from 1 to 100; anything else falls back to 40. The
            // N handler below uses the same limits.
            if (value < 1 || value > 100)
                vstupneHodnoty.EMRANPosuvneOknoM = 40;
        }
        private void ErmsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(ErmsTextBox.Text, out value))
                vstupneHodnoty.EMRANErms = value;

            if (value < 0.001 || value > 0.9)
                vstupneHodnoty.EMRANErms = 0.01;
        }

        private void NPosuvneOknoTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;

            if (int.TryParse(NPosuvneOknoTextBox.Text, out value))
                vstupneHodnoty.EMRANPosuvneOknoN = value;

            if (value < 1 || value > 100)
                vstupneHodnoty.EMRANPosuvneOknoN = 40;
        }

        private void deltaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(deltaTextBox.Text, out value))
                vstupneHodnoty.EMRANDelta = value;

            // Accepted range is 0.0001 to 0.9 inclusive, with 0.01 as the fallback.
            if (value < 0.0001 || value > 0.9)
                vstupneHodnoty.EMRANDelta = 0.01;
        }

        private void SumTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(SumTextBox.Text, out value))
                vstupneHodnoty.EKFSumInitHodnota = value;

            // Accepted range is 0.1 to 1 inclusive. The covariance handler below uses the same
            // range, but its default is 0.9 instead of 0.5.
            if (value < 0.1 || value > 1)
                vstupneHodnoty.EKFSumInitHodnota = 0.5;
        }

        private void KovarianceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(KovarianceTextBox.Text, out value))
                vstupneHodnoty.EKFKovariancnaInitHodnota = value;

            if (value < 0.1 || value > 1)
                vstupneHodnoty.EKFKovariancnaInitHodnota = 0.9;
        }

        private void NahodnyKrokTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;

            if (double.TryParse(NahodnyKrokTextBox.Text, out value))
                vstupneHodnoty.EKFNahodnyKrok = value;

            // Accepted range is above 0 up to 0.1. The fallback 0.00001 is still shown in full by
            // the five-decimal format used in the constructor.
            if (value <= 0 || value > 0.1)
                vstupneHodnoty.EKFNahodnyKrok = 0.00001;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // No values are saved here; the handlers have already written every change.
            this.Close();
        }

       
    }
}
