/*
 * Collects generator settings from text boxes and builds synthetic clustered data, either by
 * rejection sampling around a Gaussian-shaped curve or by uniform sampling inside a radius. Each
 * button click appends whole clusters to the shared lists vstup, vystupIndexZhluk and
 * nazvyVsetkyVstupneVektory, which stay index-aligned and grow until cleared. kontrolaParametrov
 * must run before generating, and generujVystup turns the stored cluster indices into one-hot
 * rows. Two-dimensional data is plotted in a vstupForm window, can be saved to a text file, and on
 * OK the settings and data are written into vstupneHodnoty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Klastrovanie_WPF
{
    public partial class nastavenieGenerovatData : Window
    {
        #region Lokalne premenne

        /// <summary>
        /// Working copies of the settings, filled only by the TextChanged handlers and repaired by
        /// kontrolaParametrov before each generation.
        /// </summary>
        int zadanaDimenziaVstupov;
        int zadanaMinHodnotaVstupov;
        int zadanaMaxHodnotaVstupov;

        int zadanyPocetOblastiRovnomRozdel;
        int zadanyRozptylRovnomRozdel;
        int zadanyPocetVstupRovnomRozdel;

        int zadanyPocetOblastiNormRozdel;
        double zadanyRozptylNormRozdel;
        int zadanyPocetVstupNormRozdel;

        /// <summary>
        /// These three are parallel per vector: entry k of vstup, vystupIndexZhluk and this list
        /// all describe the same vector. The two counters are running totals across clicks, reset
        /// only by ZmazatButton_Click.
        /// </summary>
        List<string> nazvyVsetkyVstupneVektory = new List<string>();
        int pocetVsetkyVstupneVektory = 0;
        int pocetVsetkyZhluky = 0;

        List<int> vystupIndexZhluk = new List<int>();
        List<List<double>> vstup = new List<List<double>>();
        /// <summary>
        /// Scratch list shared by the generators, transformujData and generujVystup; each assigns a
        /// new list before filling it, so rows already stored are not overwritten.
        /// </summary>
        List<double> vektor;
        /// <summary>
        /// One-hot target rows, rebuilt by generujVystup whenever they are needed.
        /// </summary>
        List<List<double>> vystup;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Plot window for 2-D data; it is closed and recreated on each generation so it shows
        /// every cluster accumulated so far.
        /// </summary>
        public vstupForm vF;

        /// <summary>
        /// Pre-fills every text box from the stored settings in vstupneHodnoty.
        /// </summary>
        public nastavenieGenerovatData()
        {
            InitializeComponent();

            DimenziaTextBox.Text = vstupneHodnoty.DimenziaVstupov.ToString();
            minHodnotaTextBox.Text = vstupneHodnoty.MinHodnotaVstupov.ToString();
            maxHodnotaTextBox.Text = vstupneHodnoty.MaxHodnotaVstupov.ToString();

            pocetDatRovnomRozdelTextBox.Text = vstupneHodnoty.PocetOblastiRovnomRozdel.ToString();
            pocetVstupRovnomRozdelTextBox.Text = vstupneHodnoty.PocetVstupRovnomRozdel.ToString();
            rozptylRovnomRozdelTextBox.Text = vstupneHodnoty.RozptylRovnomRozdel.ToString();

            pocetDatNormRozdelTextBox.Text = vstupneHodnoty.PocetOblastiNormRozdel.ToString();
            pocetVstupNormRozdelTextBox.Text = vstupneHodnoty.PocetVstupNormRozdel.ToString();
            rozptylNormRozdelTextBox.Text = vstupneHodnoty.RozptylNormRozdel.ToString();
        }

        #endregion

        #region Nastavenia parametrov vstupnych hodnot

        private void dimenziaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The parse result is ignored, but Int32.TryParse writes 0 to the field on failure, so
            // non-numeric text becomes 0, which kontrolaParametrov then replaces with the default.
            if (Int32.TryParse(DimenziaTextBox.Text, out zadanaDimenziaVstupov)) { }
        }

        private void minHodnotaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(minHodnotaTextBox.Text, out zadanaMinHodnotaVstupov)) { }
        }

        private void maxHodnotaTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(maxHodnotaTextBox.Text, out zadanaMaxHodnotaVstupov)) { }
        }
        #endregion

        #region Nastavenia parametrov pre rovnomerne rozdelenie

        private void pocetOblastiRovnomRozdelTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(pocetDatRovnomRozdelTextBox.Text, out zadanyPocetOblastiRovnomRozdel)) { }
        }

        private void pocetVstupRovnomRozdelTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(pocetVstupRovnomRozdelTextBox.Text, out zadanyPocetVstupRovnomRozdel)) { }
        }

        private void rozptylRovnomRozdelTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(rozptylRovnomRozdelTextBox.Text, out zadanyRozptylRovnomRozdel)) { }
        }
        #endregion

        #region Nastavenie parametrov preh normalne rozdelenie

        private void pocetOblastiNormRozdelTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(pocetDatNormRozdelTextBox.Text, out zadanyPocetOblastiNormRozdel)) { }
        }

        private void pocetVstupNormRozdelTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Int32.TryParse(pocetVstupNormRozdelTextBox.Text, out zadanyPocetVstupNormRozdel)) { }
        }

        private void rozptylNormRozdelTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Double.TryParse uses the current culture, so the decimal separator must match it;
            // failed parsing leaves 0 here too.
            if (Double.TryParse(rozptylNormRozdelTextBox.Text, out zadanyRozptylNormRozdel)) { }
        }
        #endregion

        #region Generovanie dat

        /// <summary>
        /// Adds zadanyPocetOblastiNormRozdel clusters of zadanyPocetVstupNormRozdel vectors each,
        /// on top of any data already generated.
        /// </summary>
        private void VlozitNormRozdelButton_Click(object sender, RoutedEventArgs e)
        {
            kontrolaParametrov();

            Thread.Sleep(1);
            Random rand = new Random();
            List<double> stredSkupiny;

            for (int i = 0; i < zadanyPocetOblastiNormRozdel; i++)
            {
                stredSkupiny = new List<double>();
                for (int d = 0; d < zadanaDimenziaVstupov; d++)
                {
                    // rand.Next(min, max) gives an integer from min to max-1, and NextDouble adds
                    // a fraction in [0,1), so each centre coordinate lies in [min, max); for min 0
                    // and max 10 that is 0 to just under 10.
                    stredSkupiny.Add(rand.Next(zadanaMinHodnotaVstupov, zadanaMaxHodnotaVstupov) + rand.NextDouble());
                }

                for (int j = 0; j < zadanyPocetVstupNormRozdel; j++)
                {
                    vektor = new List<double>();
                    // d advances only when a candidate is accepted, so each coordinate is redrawn
                    // until one passes the test below.
                    for (int d = 0; d < zadanaDimenziaVstupov; )
                    {
                        double val = rand.Next(zadanaMinHodnotaVstupov, zadanaMaxHodnotaVstupov) + rand.NextDouble();
                        // Acceptance probability exp(-(val-centre)^2 / (2·σ^2)) with σ =
                        // zadanyRozptylNormRozdel: 1 at the centre, and for σ = 1 a value 2 away
                        // gives exp(-2) ≈ 0.135. A small σ against a wide range makes most draws
                        // fail and the loop runs longer.
                        double pst = Math.Exp((-1 * Math.Pow((val - stredSkupiny[d]), 2)) / (2 * Math.Pow(zadanyRozptylNormRozdel, 2)));
                        double pom = rand.NextDouble();
                        if (pst >= pom)
                        {
                            vektor.Add(val);
                            ++d;
                        }
                    }
                    // Names are the running vector index as text, so numbering continues across
                    // clicks instead of restarting.
                    nazvyVsetkyVstupneVektory.Add(pocetVsetkyVstupneVektory.ToString());
                    pocetVsetkyVstupneVektory++;
                    vstup.Add(vektor);
                    // Every vector of this cluster gets the current cluster count as its index;
                    // incrementing it after the cluster gives the next cluster, even from a later
                    // click, a new index.
                    vystupIndexZhluk.Add(pocetVsetkyZhluky);
                }
                pocetVsetkyZhluky++;
            }

            if (zadanaDimenziaVstupov == 2)
            {
                if (vF == null)
                    vF = new vstupForm();
                else
                {
                    // The old window is closed and a fresh one is built so the plot is redrawn
                    // from all accumulated data.
                    vF.Close();
                    vF = new vstupForm();
                }
                vF.Title = "Vstupné dáta";
                zobrazData(vF);
            }

            // Once data exists the dimension is locked, keeping every vector in vstup the same
            // length; transformujData takes the attribute count from the first vector only.
            DimenziaTextBox.IsEnabled = false;
            OKButton.IsEnabled = true;
            ZmazatButton.IsEnabled = true;
            ulozit_gener_data_button.IsEnabled = true;
        }

        /// <summary>
        /// Uniform variant: each vector is drawn from a box around a random centre and kept only if
        /// it falls within the radius.
        /// </summary>
        private void VlozitRovnomRozdelButton_Click(object sender, RoutedEventArgs e)
        {
            kontrolaParametrov();

            Thread.Sleep(1);
            Random rand = new Random();
            List<double> stredSkupiny;

            for (int i = 0; i < zadanyPocetOblastiRovnomRozdel; i++)
            {
                stredSkupiny = new List<double>();
                for (int d = 0; d < zadanaDimenziaVstupov; d++)
                {
                    stredSkupiny.Add(rand.Next(zadanaMinHodnotaVstupov, zadanaMaxHodnotaVstupov) + rand.NextDouble());
                }

                double plus, minus;
                // The spread is read as a percentage of the value range forming a diameter; for
                // min 0, max 100 and spread 20 the radius is 100/100 · 20/2 = 10.
                double polomer = ((zadanaMaxHodnotaVstupov - zadanaMinHodnotaVstupov) / 100.0) * (zadanyRozptylRovnomRozdel / 2.0);
                int j = 0;
                for (; j < zadanyPocetVstupRovnomRozdel; j++)
                {
                    vektor = new List<double>();
                    for (int d = 0; d < zadanaDimenziaVstupov; d++)
                    {
                        // The box [centre-radius, centre+radius] is clipped to the allowed range,
                        // with the upper limit set to max-1 when it overshoots.
                        minus = stredSkupiny[d] - polomer;
                        plus = stredSkupiny[d] + polomer;
                        if (minus < zadanaMinHodnotaVstupov)
                            minus = zadanaMinHodnotaVstupov;
                        if (plus > zadanaMaxHodnotaVstupov)
                            plus = zadanaMaxHodnotaVstupov - 1;

                        // Truncating the limits and adding a fraction gives values in [(int)minus,
                        // (int)plus); for centre 50.3 and radius 10 that is 40 to just under 60.
                        vektor.Add(rand.Next((int)minus, (int)plus) + rand.NextDouble());
                    }

                    // Only the first two coordinates are tested, so in higher dimensions the rest
                    // are bounded only by the box. A rejected vector decrements j, so the slot is
                    // redrawn until the full count is reached.
                    if (vzdialenostVektorov2D(stredSkupiny, vektor) > polomer)
                        j--;
                    else
                    {
                        nazvyVsetkyVstupneVektory.Add(pocetVsetkyVstupneVektory.ToString());
                        pocetVsetkyVstupneVektory++;
                        vstup.Add(vektor);
                        vystupIndexZhluk.Add(pocetVsetkyZhluky);
                    }
                }
                pocetVsetkyZhluky++;
            }

            if (zadanaDimenziaVstupov == 2)
            {
                if (vF == null)
                    vF = new vstupForm();
                else
                {
                    vF.Close();
                    vF = new vstupForm();
                }
                vF.Title = "Vstupné dáta";
                zobrazData(vF);
            }

            DimenziaTextBox.IsEnabled = false;
            OKButton.IsEnabled = true;
            ZmazatButton.IsEnabled = true;
            ulozit_gener_data_button.IsEnabled = true;
        }

        #endregion

        #region Pomocne metody

        /// <summary>
        /// Euclidean distance over indices 0 and 1 only; both lists need at least two elements,
        /// which the dimension check in kontrolaParametrov ensures.
        /// </summary>
        private double vzdialenostVektorov2D(List<double> x, List<double> y)
        {
            double suma = 0;
            for (int i = 0; i < 2; i++)
            {
                suma += (x[i] - y[i]) * (x[i] - y[i]);
            }

            return Math.Sqrt(suma);
        }

        // zobrazenie vygenerovanych 2-rozmernych dat, kazda skupina vlastnou farbou
        private void zobrazData(vstupForm vF)
        {
            // For each cluster index i, the vectors whose entry in vystupIndexZhluk equals i are
            // passed together with the colour vykreslenieGrafu.farba(i).
            for (int i = 0; i < pocetVsetkyZhluky; i++)
                vykreslenieGrafu.pridajBody(vF.plotter, vstup.Where((v, k) => vystupIndexZhluk[k] == i), vykreslenieGrafu.farba(i), 5);
            vF.Show();
        }

        /// <summary>
        /// Replaces each invalid setting with its default from vstupneHodnoty and writes the
        /// default back into its text box. Dimension must be at least 2, min must be below max,
        /// counts must be at least 1 and spreads positive. For min 10 and max 5 both are reset
        /// together.
        /// </summary>
        private void kontrolaParametrov()
        {
            if (zadanaDimenziaVstupov < 2)
            {
                DimenziaTextBox.Text = vstupneHodnoty.DimenziaVstupov.ToString();
                zadanaDimenziaVstupov = vstupneHodnoty.DimenziaVstupov;
            }

            if (zadanaMinHodnotaVstupov >= zadanaMaxHodnotaVstupov)
            {
                minHodnotaTextBox.Text = vstupneHodnoty.MinHodnotaVstupov.ToString();
                zadanaMinHodnotaVstupov = vstupneHodnoty.MinHodnotaVstupov;
                maxHodnotaTextBox.Text = vstupneHodnoty.MaxHodnotaVstupov.ToString();
                zadanaMaxHodnotaVstupov = vstupneHodnoty.MaxHodnotaVstupov;
            }

            if (zadanaMaxHodnotaVstupov <= zadanaMinHodnotaVstupov)
            {
                minHodnotaTextBox.Text = vstupneHodnoty.MinHodnotaVstupov.ToString();
                zadanaMinHodnotaVstupov = vstupneHodnoty.MinHodnotaVstupov;
                maxHodnotaTextBox.Text = vstupneHodnoty.MaxHodnotaVstupov.ToString();
                zadanaMaxHodnotaVstupov = vstupneHodnoty.MaxHodnotaVstupov;
            }

            if (zadanyPocetOblastiNormRozdel <= 0)
            {
                pocetDatNormRozdelTextBox.Text = vstupneHodnoty.PocetOblastiNormRozdel.ToString();
                zadanyPocetOblastiNormRozdel = vstupneHodnoty.PocetOblastiNormRozdel;
            }
            if (zadanyPocetVstupNormRozdel < 1)
            {
                pocetVstupNormRozdelTextBox.Text = vstupneHodnoty.PocetVstupNormRozdel.ToString();
                zadanyPocetVstupNormRozdel = vstupneHodnoty.PocetVstupNormRozdel;
            }
            if (zadanyRozptylNormRozdel <= 0)
            {
                rozptylNormRozdelTextBox.Text = vstupneHodnoty.RozptylNormRozdel.ToString();
                zadanyRozptylNormRozdel = vstupneHodnoty.RozptylNormRozdel;
            }

            if (zadanyPocetOblastiRovnomRozdel <= 0)
            {
                pocetDatRovnomRozdelTextBox.Text = vstupneHodnoty.PocetOblastiRovnomRozdel.ToString();
                zadanyPocetOblastiRovnomRozdel = vstupneHodnoty.PocetOblastiRovnomRozdel;
            }
            if (zadanyPocetVstupRovnomRozdel < 1)
            {
                pocetVstupRovnomRozdelTextBox.Text = vstupneHodnoty.PocetVstupRovnomRozdel.ToString();
                zadanyPocetVstupRovnomRozdel = vstupneHodnoty.PocetVstupRovnomRozdel;
            }
            if (zadanyRozptylRovnomRozdel <= 0)
            {
                rozptylRovnomRozdelTextBox.Text = vstupneHodnoty.RozptylRovnomRozdel.ToString();
                zadanyRozptylRovnomRozdel = vstupneHodnoty.RozptylRovnomRozdel;
            }
        }

        /// <summary>
        /// Scales each attribute to [0,1] by (x - min) / (max - min) over all rows; with column min
        /// 2 and max 6 a value of 5 becomes 0.75. The data must hold at least one row, since the
        /// attribute count comes from data[0].
        /// </summary>
        private List<List<double>> transformujData(List<List<double>> data, out List<minMax> minMaxHodnoty)
        {
            // The out list receives one minMax per attribute, in column order.
            minMaxHodnoty = new List<minMax>();
            List<List<double>> vstupTrasformVektor = new List<List<double>>();

            int pocetAtributov = data[0].Count;

            double min, max;
            for (int j = 0; j < pocetAtributov; j++)
            {
                min = Double.MaxValue;
                max = Double.MinValue;
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i][j] < min)
                        min = data[i][j];
                    if (data[i][j] > max)
                        max = data[i][j];
                }
                minMax mm = new minMax(min, max);
                minMaxHodnoty.Add(mm);
            }

            for (int i = 0; i < data.Count; i++)
            {
                vektor = new List<double>();
                for (int j = 0; j < pocetAtributov; j++)
                {
                    // When every value in a column is equal, that value is stored unchanged
                    // instead of dividing by zero.
                    if (minMaxHodnoty[j].min == minMaxHodnoty[j].max)
                        vektor.Add(data[i][j] = minMaxHodnoty[j].min);
                    else
                        vektor.Add((data[i][j] - minMaxHodnoty[j].min) / (minMaxHodnoty[j].max - minMaxHodnoty[j].min));
                }
                vstupTrasformVektor.Add(vektor);
            }

            return vstupTrasformVektor;
        }
        #endregion

        #region Zmazanie dat

        /// <summary>
        /// Clears all accumulated vectors and resets both counters, so the next generated cluster
        /// starts again at index 0; the dimension box is unlocked because no data remains.
        /// </summary>
        private void ZmazatButton_Click(object sender, RoutedEventArgs e)
        {
            if (vstup != null)
                vstup.Clear();
            if (vystup != null)
                vystup.Clear();
            if (nazvyVsetkyVstupneVektory != null)
                nazvyVsetkyVstupneVektory.Clear();
            if (vystupIndexZhluk != null)
                vystupIndexZhluk.Clear();


            pocetVsetkyVstupneVektory = 0;
            pocetVsetkyZhluky = 0;

            if (vF != null)
                vF.Close();
            vF = null;

            OKButton.IsEnabled = false;
            ZmazatButton.IsEnabled = false;
            ulozit_gener_data_button.IsEnabled = false;

            DimenziaTextBox.IsEnabled = true;
        }
        #endregion

        #region Uloženie dát do súboru

        private void ulozit_gener_data_button_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.FileName = "Data";
            dlg.Filter = "Textový súbor|*.txt";
            dlg.Title = "Uložiť ako";
            System.Windows.Forms.DialogResult vysledok = dlg.ShowDialog();

            // The one-hot rows are rebuilt here whatever the dialog result, so vystup matches the
            // current vstup.
            vystup = generujVystup();

            // Each line holds the vector index, its coordinates rounded to two decimals, a ";" and
            // the one-hot row; with two clusters a vector of cluster 0 is written as "0 3.14 7.5
            // ;1 0 ". Numbers are formatted with the current culture.
            if (vysledok == System.Windows.Forms.DialogResult.OK && dlg.FileName != "")
            {
                using (StreamWriter sw = new StreamWriter(dlg.FileName, false))
                {
                    for (int i = 0; i < vstup.Count; i++)
                    {
                        sw.Write(i + " ");
                        for (int j = 0; j < vstup[i].Count; j++)
                            sw.Write(Math.Round(vstup[i][j], 2) + " ");

                        sw.Write(";");

                        for (int k = 0; k < vystup[i].Count(); k++)
                            sw.Write(vystup[i][k] + " ");

                        sw.WriteLine();
                    }
                }
            }
        }

        #endregion

        #region OK

        /// <summary>
        /// Settings are copied back even when no data exists; data fields are set only if vectors
        /// were generated, and DialogResult tells the caller which case occurred.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            vstupneHodnoty.DimenziaVstupov = zadanaDimenziaVstupov;
            vstupneHodnoty.MinHodnotaVstupov = zadanaMinHodnotaVstupov;
            vstupneHodnoty.MaxHodnotaVstupov = zadanaMaxHodnotaVstupov;

            vstupneHodnoty.PocetOblastiNormRozdel = zadanyPocetOblastiNormRozdel;
            vstupneHodnoty.PocetVstupNormRozdel = zadanyPocetVstupNormRozdel;
            vstupneHodnoty.RozptylNormRozdel = zadanyRozptylNormRozdel;

            vstupneHodnoty.PocetOblastiRovnomRozdel = zadanyPocetOblastiRovnomRozdel;
            vstupneHodnoty.PocetVstupRovnomRozdel = zadanyPocetVstupRovnomRozdel;
            vstupneHodnoty.RozptylRovnomRozdel = zadanyRozptylRovnomRozdel;

            if (vstup.Count > 0)
            {

                // The list itself is stored, not a copy, so vstupneHodnoty.vstupData and this
                // window's vstup are the same object.
                vstupneHodnoty.vstupData = vstup;

                // The normalised copy goes to vstupDataTransform, and the per-column minimum and
                // maximum are returned through vstupMinMaxHodnoty.
                vstupneHodnoty.vstupDataTransform = transformujData(vstup, out vstupneHodnoty.vstupMinMaxHodnoty);

                vstupneHodnoty.vystupData = generujVystup();
                vstupneHodnoty.nazvyVstupVektory = nazvyVsetkyVstupneVektory;

                this.DialogResult = true;
            }
            else
                this.DialogResult = false;

            if (vF != null)
                vF.Close();
            this.Close();
        }

        #endregion

        #region Zrusit
        private void ZrusitButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            if (vF != null)
                vF.Close();
            this.Close();
        }
        #endregion

        #region Closed

        /// <summary>
        /// Closes the plot window however this window is closed, including by the title bar.
        /// </summary>
        private void nastaveniaGenerovatData_Closed(object sender, EventArgs e)
        {
            if (vF != null)
                vF.Close();
        }
        #endregion

        #region Generovanie vystup
    /// <summary>
    /// Builds one row per vector with pocetVsetkyZhluky entries, 1.0 at its cluster index and 0.0
    /// elsewhere; with three clusters a vector of cluster 1 gives [0, 1, 0]. The result is also
    /// stored in the field vystup.
    /// </summary>
    private List<List<double>> generujVystup()
    {
        vystup = new List<List<double>>();

        for (int i = 0; i < pocetVsetkyVstupneVektory; i++)
        {
            vektor = new List<double>();
            for (int j = 0; j < pocetVsetkyZhluky; j++)
            {
                if (vystupIndexZhluk[i] == j)
                    vektor.Add(1.0);
                else
                    vektor.Add(0.0);
            }
            vystup.Add(vektor);
        }

        return vystup;
    }

        #endregion
    }
}
