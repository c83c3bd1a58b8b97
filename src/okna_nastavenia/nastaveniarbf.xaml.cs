/*
 * Window for editing the RBF network settings kept in vstupneHodnoty. The constructor copies the
 * current values into the text boxes and radio buttons. Each TextChanged handler writes its parsed
 * value back straight away, or a default when the text does not parse or falls outside its range.
 * The radio buttons choose between k-means and the Kohonen map, and only the Kohonen choice
 * enables the Kohonen iteration box. OK only closes the window, because every change is already
 * stored.
 */
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for nastaveniaRBF.xaml
    /// </summary>
    public partial class nastaveniaRBF : Window
    {
        public nastaveniaRBF()
        {
            InitializeComponent();
            pocetRBFJednotiekTextBox.Text = vstupneHodnoty.RBFPocetRBFJednotiek.ToString();
            pocetIteraciiKohMapaTextBox.Text = vstupneHodnoty.RBFPocetIteraciiKohonMapa.ToString();
            pocetIteraciiSpatSirenieTextBox.Text = vstupneHodnoty.RBFPocetIteraciiSpatneSireni.ToString();
            ParUceniaTextBox.Text = vstupneHodnoty.RBFParUcenia.ToString();
            ParMomentTextBox.Text = vstupneHodnoty.RBFParMoment.ToString();

            // The Kohonen iteration box is enabled only when the Kohonen option is selected, the
            // same rule that the two Checked handlers keep.
            if (vstupneHodnoty.RBFKmeansRBFjednotky)
            {
                KmeansRadioButton.IsChecked = true;
                pocetIteraciiKohMapaTextBox.IsEnabled = false;
            }
            else
            {
                KohoneRadioButton.IsChecked = true;
                pocetIteraciiKohMapaTextBox.IsEnabled = true;
            }
            
        }

        private void pocetRBFJednotiekTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int pom;
            // When TryParse fails, pom is 0, so the check below also catches text that does not
            // parse: "abc" gives 0 < 1, so the count becomes 3.
            if (int.TryParse(pocetRBFJednotiekTextBox.Text, out pom))
                vstupneHodnoty.RBFPocetRBFJednotiek = pom;
            if (pom < 1)
                vstupneHodnoty.RBFPocetRBFJednotiek = 3;
        }

        private void KmeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            vstupneHodnoty.RBFKmeansRBFjednotky = true;
            pocetIteraciiKohMapaTextBox.IsEnabled = false;
        }

        private void KohoneRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            vstupneHodnoty.RBFKmeansRBFjednotky = false;
            pocetIteraciiKohMapaTextBox.IsEnabled = true;
        }

        private void pocetIteraciiKohMapaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int pom;
            if (int.TryParse(pocetIteraciiKohMapaTextBox.Text, out pom))
                vstupneHodnoty.RBFPocetIteraciiKohonMapa = pom;
            // The accepted range is 1 to 100000; any other value, including unparsable text (pom
            // 0), sets the count to 1000.
            if (pom < 1 || pom > 100000)
                vstupneHodnoty.RBFPocetIteraciiKohonMapa = 1000;
        }

        private void pocetIteraciiSpatneSirenieTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int pom;
            if (int.TryParse(pocetIteraciiSpatSirenieTextBox.Text, out pom))
                vstupneHodnoty.RBFPocetIteraciiSpatneSireni = pom;
            // A value outside the range is stored first and then overwritten: "500" parses and is
            // written, fails the 1000 minimum and becomes 3000.
            if (pom < 1000||pom > 50000)
                vstupneHodnoty.RBFPocetIteraciiSpatneSireni = 3000;
        }

        private void ParUceniaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double pom;
            if (double.TryParse(ParUceniaTextBox.Text, out pom))
                vstupneHodnoty.RBFParUcenia = pom;
            // The learning parameter must lie between 0.1 and 1.0; "1.5" or unparsable text gives
            // 0.3.
            if (pom < 0.1 || pom > 1.0)
                vstupneHodnoty.RBFParUcenia = 0.3;
        }

        private void ParMomentTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            double pom;
            if (double.TryParse(ParMomentTextBox.Text, out pom))
                vstupneHodnoty.RBFParMoment = pom;
            // This uses the same 0.1 to 1.0 range, but the momentum default is 0.1, the lower
            // bound.
            if (pom < 0.1 || pom > 1.0)
                vstupneHodnoty.RBFParMoment = 0.1;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
