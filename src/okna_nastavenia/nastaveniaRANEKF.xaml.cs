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
            presnostSieteTextBox.Text = vstupneHodnoty.RANEKFPresnostSiete.ToString("0.#####");
            minVzdialensotTextBox.Text = vstupneHodnoty.RANEKFMinVzdialenost.ToString();
            maxVzdialenostTextBox.Text = vstupneHodnoty.RANEKFMaxVzdialenost.ToString();
            zoslabujucaKonstTextBox.Text = vstupneHodnoty.RANEKFZoslabKonstanta.ToString();
            prekrytieRBFJednotiekTextBox.Text = vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek.ToString();
            
            SumTextBox.Text = vstupneHodnoty.EKFSumInitHodnota.ToString();
            KovarianceTextBox.Text = vstupneHodnoty.EKFKovariancnaInitHodnota.ToString();
            NahodnyKrokTextBox.Text = vstupneHodnoty.EKFNahodnyKrok.ToString("0.#####");
        }


        private void presnostSieteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(presnostSieteTextBox.Text, out i))
                vstupneHodnoty.RANEKFPresnostSiete = i;

            if ((i < 0.00001) || (i > 0.1))
                vstupneHodnoty.RANEKFPresnostSiete = 0.001;
        }

        private void minVzdialensotTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(minVzdialensotTextBox.Text, out i))
                vstupneHodnoty.RANEKFMinVzdialenost = i;

            if ((i <= 0) || (i > 1))
                vstupneHodnoty.RANEKFMinVzdialenost = 0.01;
        }

        private void maxVzdialenostTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(maxVzdialenostTextBox.Text, out i))
                vstupneHodnoty.RANEKFMaxVzdialenost = i;

            if (i <= 0)
                vstupneHodnoty.RANEKFMaxVzdialenost = 1.15;
        }

        private void zoslabujucaKonstTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(zoslabujucaKonstTextBox.Text, out i))
                vstupneHodnoty.RANEKFZoslabKonstanta = i;

            if ((i < 0.1) || (i >= 1))
                vstupneHodnoty.RANEKFZoslabKonstanta = 0.999;
        }

        private void prekrytieRBFJednotiekTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(prekrytieRBFJednotiekTextBox.Text, out i))
                vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek = i;

            if ((i < 0.01) || (i > 0.9))
                vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek = 0.5;
        }

        private void pocetIteraciiTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int i;
            if (Int32.TryParse(pocetIteraciiTextBox.Text, out i))
                vstupneHodnoty.RANEKFPocetCyklov = i;

            if (i < 1)
                vstupneHodnoty.RANEKFPocetCyklov = 1;
        }

        private void SumTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(SumTextBox.Text, out i))
                vstupneHodnoty.EKFSumInitHodnota = i;

            if ((i < 0.1) || (i > 1))
                vstupneHodnoty.EKFSumInitHodnota = 0.5;
        }

        private void KovarianceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(KovarianceTextBox.Text, out i))
                vstupneHodnoty.EKFKovariancnaInitHodnota = i;

            if ((i < 0.1) || (i > 1))
                vstupneHodnoty.EKFKovariancnaInitHodnota = 0.9;
        }

        private void NahodnyKrokTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double i;
            if (Double.TryParse(NahodnyKrokTextBox.Text, out i))
                vstupneHodnoty.EKFNahodnyKrok = i;

            if ((i <= 0) || (i > 0.1))
                vstupneHodnoty.EKFNahodnyKrok = 0.00001;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
