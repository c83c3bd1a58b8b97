/*
 * Settings window for the FCM method. It fills its fields from the static values in vstupneHodnoty
 * and writes each edit straight back, replacing out-of-range or unparsable input with defaults.
 * The checkbox chooses between a single cluster count and a min-max range with a choice of
 * criterion. zmenPristupnePolicka keeps the enabled controls and the stored flag in step with it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaFCM.xaml
    /// </summary>
    public partial class nastaveniaFCM : Window
    {
        public nastaveniaFCM()
        {
            InitializeComponent();

            //rozvrhnutie
            pocetKlastrovTextBox.IsEnabled = true;
            optPocetKlastrovCheckBox.IsEnabled = true;

            //vypisanie nastaveni
            pocetKlastrovTextBox.Text = vstupneHodnoty.FCMPocetKlastrov.ToString();
            minPocKlastrovTextBox.Text = vstupneHodnoty.FCMPocetMinKlastrov.ToString();
            maxPocKlastrovTextBox.Text = vstupneHodnoty.FCMPocetMaxKlastrov.ToString();
            fuzzyParamTextBox.Text = vstupneHodnoty.FCMFuzzyParameter.ToString();
            UkonocovacieKriteriumTextBox.Text = vstupneHodnoty.FCMUkoncovacieKriterium.ToString();

            if (vstupneHodnoty.FCMOptPocetKlastrovCheckbox)
                optPocetKlastrovCheckBox.IsChecked = true;

            // Called after the checkbox is set, so the enabled fields match the stored choice. It
            // also writes that choice back.
            zmenPristupnePolicka();

            if (vstupneHodnoty.FCMEntropiaClenskejFunkcie)
                EntropClenskejFunkcieRadioButton.IsChecked = true;
            else
                WindhamProporcnyIndexRadioButton.IsChecked = true;
        }

        /// <summary>
        /// The accepted range is (1, 3]. A failed parse leaves cislo at 0, so it also falls back to
        /// 1.5: "2.5" is stored, while "1" or "x" give 1.5. Parsing uses the current culture's
        /// decimal separator.
        /// </summary>
        private void fuzzyParamTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double cislo;
            if (Double.TryParse(fuzzyParamTextBox.Text, out cislo)) vstupneHodnoty.FCMFuzzyParameter = cislo;

            if (cislo <= 1 || cislo > 3) vstupneHodnoty.FCMFuzzyParameter = 1.5;
        }

        /// <summary>
        /// Same pattern with the range (0, 1] and the default 0.1.
        /// </summary>
        private void UkonocovacieKriteriumTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double cislo;
            if (Double.TryParse(UkonocovacieKriteriumTextBox.Text, out cislo)) vstupneHodnoty.FCMUkoncovacieKriterium = cislo;

            if (cislo <= 0 || cislo > 1) vstupneHodnoty.FCMUkoncovacieKriterium = 0.1;
        }

        /// <summary>
        /// No upper limit is checked; anything below 1, or unparsable, gives 3.
        /// </summary>
        private void pocetKlastrovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num;
            if (int.TryParse(pocetKlastrovTextBox.Text, out num)) vstupneHodnoty.FCMPocetKlastrov = num;

            if (num < 1) vstupneHodnoty.FCMPocetKlastrov = 3;
        }

        private void optPocetKlastrovCheckBox_Click(object sender, RoutedEventArgs e)
        {
            zmenPristupnePolicka();
        }

        private void zmenPristupnePolicka()
        {
            // IsChecked is nullable and only true enables range mode, so an indeterminate state
            // counts as unchecked.
            if (optPocetKlastrovCheckBox.IsChecked == true)
            {
                pocetKlastrovTextBox.IsEnabled = false;

                minPocKlastrovTextBox.IsEnabled = true;
                maxPocKlastrovTextBox.IsEnabled = true;

                vstupneHodnoty.FCMOptPocetKlastrovCheckbox = true;

                volbaKriteriaLabel.IsEnabled = true;
                EntropClenskejFunkcieRadioButton.IsEnabled = true;
                WindhamProporcnyIndexRadioButton.IsEnabled = true;
            }
            else
            {
                pocetKlastrovTextBox.IsEnabled = true;

                minPocKlastrovTextBox.IsEnabled = false;
                maxPocKlastrovTextBox.IsEnabled = false;

                vstupneHodnoty.FCMOptPocetKlastrovCheckbox = false;

                volbaKriteriaLabel.IsEnabled = false;
                EntropClenskejFunkcieRadioButton.IsEnabled = false;
                WindhamProporcnyIndexRadioButton.IsEnabled = false;
            }
        }

        //event handlery
        private void minPocKlastrovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both boxes are reread so the pair can be checked together; an unparsable max keeps
            // the earlier stored max. If min is below 2 or not below max, both reset to 2 and 7;
            // for example, min "5" with max "4" stores 2 and 7. The text boxes are not updated to
            // match.
            int num, maxNum;
            if (int.TryParse(minPocKlastrovTextBox.Text, out num)) vstupneHodnoty.FCMPocetMinKlastrov = num;
            if (int.TryParse(maxPocKlastrovTextBox.Text, out maxNum)) vstupneHodnoty.FCMPocetMaxKlastrov = maxNum;

            if (num < 2 || num >= vstupneHodnoty.FCMPocetMaxKlastrov)
            {
                vstupneHodnoty.FCMPocetMinKlastrov = 2;
                vstupneHodnoty.FCMPocetMaxKlastrov = 7;
            }
        }

        private void maxPocKlastrovTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int num, minNum;
            if (int.TryParse(maxPocKlastrovTextBox.Text, out num)) vstupneHodnoty.FCMPocetMaxKlastrov = num;
            if (int.TryParse(minPocKlastrovTextBox.Text, out minNum)) vstupneHodnoty.FCMPocetMinKlastrov = minNum;

            // This check also resets when the stored min is below 2; for example, min "1" with max
            // "9" stores 2 and 7.
            if (num < 2 || num <= vstupneHodnoty.FCMPocetMinKlastrov || vstupneHodnoty.FCMPocetMinKlastrov < 2)
            {
                vstupneHodnoty.FCMPocetMinKlastrov = 2;
                vstupneHodnoty.FCMPocetMaxKlastrov = 7;
            }
        }

        private void EntropClenskejFunkcieRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            vstupneHodnoty.FCMEntropiaClenskejFunkcie = true;
        }

        private void WindhamProporcnyIndexRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            vstupneHodnoty.FCMEntropiaClenskejFunkcie = false;
        }

        /// <summary>
        /// Only closes the window, since every value was already stored as it was typed.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
