/*
 * Runs the main window of a clustering and RBF tool: it reads a text data file of labelled numeric
 * rows, optionally with desired outputs after ';', and publishes the raw rows, per-column [0..1]
 * scaled copies and column min/max values into the shared vstupneHodnoty. Two radio modes drive
 * the button state: training mode enables the output-based methods only when outputs exist, and
 * model mode enables a method only when its model is present. Each run handler builds its
 * algorithm from vstupneHodnoty, then trains it or applies the loaded model. Models are saved as
 * text files whose first line names the method, and nacitajModel dispatches on that line to the
 * matching reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using System.IO;


namespace Klastrovanie_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rows of the input file that passed parsing, each a vector of dimVstup numbers; rebuilt
        /// on every load and then assigned to vstupneHodnoty.vstupData, so it is the same list
        /// object the algorithms receive.
        /// </summary>
        private List<List<double>> vstup;
        /// <summary>
        /// Desired output vectors in the same row order as vstup; it stays empty when the file has
        /// no ';' part, which is how the load tells an input-only file from one with outputs.
        /// </summary>
        private List<List<double>> pozadovanyVystup;
    
        /// <summary>
        /// Per-column minimum and maximum of vstup, one entry per input dimension, produced as the
        /// out argument of transformujData and passed on as vstupneHodnoty.vstupMinMaxHodnoty.
        /// </summary>
        private List<minMax> minMaxHodnotyVstup;
        private List<minMax> minMaxHodnotyPozadovanyVystup;
        /// <summary>
        /// Number of values in the first accepted row; later rows are kept only if they have
        /// exactly this many numbers, and it stays 0 when no row was accepted.
        /// </summary>
        private int dimVstup;
        /// <summary>
        /// Same rule as dimVstup for the part after ';', so every kept output vector has the length
        /// of the first one.
        /// </summary>
        private int dimPozadovanyVystup;

        private List<int> vysledky = new List<int>();
        /// <summary>
        /// Label of each accepted row, taken from its first token; index i names vstup[i], because
        /// a name is added only together with a kept vector.
        /// </summary>
        private List<String> nazvyVstupneVektory;

        public vstupForm vF;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets the user pick one file, parses it, then refreshes the buttons by calling the
        /// handler of whichever mode radio is checked, because the mode has not changed and no
        /// Checked event would fire. If parsing throws, the window's own lists are already reset
        /// while vstupneHodnoty still holds the previous data, since it is written only after
        /// parsing completes.
        /// </summary>
        private void nacitajDataButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.CheckFileExists = true;
                fileDialog.Multiselect = false;

                String fileName = "";

                // ShowDialog returns bool?; only true continues, so cancelling or closing the
                // dialog leaves all data and buttons unchanged.
                if (fileDialog.ShowDialog() == true)
                    fileName = fileDialog.FileName;
                else
                    return;

                spracujVstupnySubor(ref fileName);

                if (UcitModelRadioButton.IsChecked == true)
                    UcitModelRadioButton_Checked(sender, e);
                else
                    PouzitModelRadioButton_Checked(sender, e);
            }
            catch (Exception ex)
            {
                // Only ex.Message is shown, and the mode handlers are not re-run after a failed
                // load, so the buttons keep their earlier state.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads a data file into vstup, pozadovanyVystup and nazvyVstupneVektory, then publishes
        /// them to vstupneHodnoty. The format is decided once from the first non-empty line, and
        /// the matching pair of parsers reads the rest, so a file cannot mix rows with and without
        /// outputs. Example: lines "a 0 5" and "b 2 7" give vstup [[0,5],[2,7]], names [a,b] and
        /// dimVstup 2.
        /// </summary>
        private void spracujVstupnySubor(ref String fileName)
        {
            StreamReader sr = new StreamReader(fileName);
            nazvyVstupneVektory = new List<String>();

            vstup = new List<List<double>>();
            pozadovanyVystup = new List<List<double>>();

            // Both dimensions are reset so that a previous file's sizes cannot filter the rows of
            // this one.
            dimVstup = 0;
            dimPozadovanyVystup = 0;

            try
            {
                //citanie prvej neprazdnej riadky
                String line = sr.ReadLine();
                // Only lines that are exactly empty are skipped here; a whitespace-only first line
                // is taken as the pattern line. If the file has no non-empty line, ReadLine yields
                // null and the TrimEnd below throws, which the caller reports in a message box.
                while (line == "")
                    line = sr.ReadLine();

                // Leading whitespace must go so that the label lands in token 0; otherwise token 0
                // would be empty, the label would be tried as a number, fail, and the whole read
                // would stop.
                line = line.TrimEnd();
                line = line.TrimStart();

                // Splitting on ';' picks the format: "a 1 2" gives one part (inputs only), while
                // "a 1 2;0 1" gives two (inputs, then desired outputs); any parts after the second
                // are ignored.
                String[] vzor_vystup = line.Split(';');
            
                if (vzor_vystup.Length == 1)
                    spracujPrvyRiadokVstup(ref vzor_vystup, ref sr);
                else
                    spracujPrvyRiadokVstupVystup(ref vzor_vystup, ref sr);
            }
            finally
            {
                // Closing in finally releases the file even when a parser throws, before the
                // exception reaches nacitajDataButton_Click.
                sr.Close();
            }
            
            // nastavenie v triede VstupneHodnoty
            if (vstup.Count > 0)
            {
                // The raw rows are shared by reference, and the scaled copy and its min/max list
                // are stored next to them so all three describe the same file.
                vstupneHodnoty.vstupData = vstup;

                // transformovane data do intervalu od [0..1]
                vstupneHodnoty.vstupDataTransform = transformujData(vstup, out minMaxHodnotyVstup);
                vstupneHodnoty.vstupMinMaxHodnoty = minMaxHodnotyVstup;


                // Old desired outputs are cleared first so that an input-only file leaves
                // vystupData null, which the mode handlers read as "methods without outputs only";
                // a file with outputs sets them again just below.
                if (vstupneHodnoty.vystupData != null)
                    vstupneHodnoty.vystupData = null; // vynulujem hodnoty pozadovaneho vystupu, pretoze podla vstupu ide o uloh bez uciteľa

                // vystupMinMaxHodnoty is reset only together with the scaled outputs.
                if (vstupneHodnoty.vystupDataTransform != null)
                {
                    vstupneHodnoty.vystupDataTransform = null;
                    vstupneHodnoty.vystupMinMaxHodnoty = null;
                }
            }

            // Runs after the clearing above, so for a file with ';' parts the three output fields
            // end up describing this file's outputs.
            if (pozadovanyVystup.Count > 0)
            {
                vstupneHodnoty.vystupData = pozadovanyVystup;
                vstupneHodnoty.vystupDataTransform = transformujData(pozadovanyVystup, out minMaxHodnotyPozadovanyVystup);
                vstupneHodnoty.vystupMinMaxHodnoty = minMaxHodnotyPozadovanyVystup;
            }

            // Replaced unconditionally, so even a file with no accepted rows clears the previous
            // names.
            vstupneHodnoty.nazvyVstupVektory = nazvyVstupneVektory;

            // A plot is shown only for 2-dimensional input; any earlier vstupForm is closed and a
            // new one is created, so the shown points always match the current file.
            if (dimVstup == 2)
            {
                // zobrazenie grafu 
                if (vF == null)
                    vF = new vstupForm();
                else
                {
                    vF.Close();
                    vF = new vstupForm();
                }
                zobrazData(vF);
            }
        }

        // zobrazenie nacitanych 2-rozmernych dat
        private void zobrazData(vstupForm vF)
        {
            // Plots the raw, unscaled rows of vstup into the given window's plotter in blue, then
            // shows that window modelessly.
            vykreslenieGrafu.pridajBody(vF.plotter, vstup, System.Windows.Media.Colors.Blue, 5);
            vF.Show();
        }

        /// <summary>
        /// Parses the first line of an input-only file, then every following line through
        /// spracujRiadokVstup. Tokens are split on spaces and tabs, and empty tokens from repeated
        /// separators are skipped; token 0 is the label, and the rest must parse as doubles in the
        /// current culture's number format. Example: "p1 0.5  2" gives label p1, vector [0.5, 2]
        /// and dimVstup 2.
        /// </summary>
        private void spracujPrvyRiadokVstup(ref String[] vzor_vystup, ref StreamReader stream_reader)
        {
            #region premenna
            String[] prvyRiadok = vzor_vystup[0].Split(' ', '\t');
            double tmp_hodnota;
            List<double> tmp_vektor = new List<double>();
            #endregion

            // citanie patternov
            for (int i = 1; i < prvyRiadok.Length; i++)
            {
                // If any token of this first line is not a number, the method returns at once, so
                // no later line of the file is read.
                if (prvyRiadok[i] == "")
                    continue;
                else if (Double.TryParse(prvyRiadok[i], out tmp_hodnota))
                    tmp_vektor.Add(tmp_hodnota);
                else
                    return; // pokial na vsetkych miestach nie su cisla, skonci citanie vsupnych vzorov
            }

            // The first row must hold at least two numbers to be kept and to set dimVstup; a
            // one-number first row is discarded and dimVstup stays 0.
            if (tmp_vektor.Count > 1)
            {
                vstup.Add(tmp_vektor);
                dimVstup = tmp_vektor.Count;
                nazvyVstupneVektory.Add(prvyRiadok[0]);
            }

            // citanie ostatnych riadkov
            String line = stream_reader.ReadLine();
            // ReadLine returns null at end of file; lines that are exactly empty are skipped, and
            // all others go to spracujRiadokVstup one at a time.
            while (line != null)
            {
                if (line != "")
                    spracujRiadokVstup(ref line);
                line = stream_reader.ReadLine();
            }
        }

        /// <summary>
        /// Parses one later line of an input-only file with the same token rules as the first, but
        /// a bad token here drops only this line. The row is kept only when its count of numbers
        /// equals dimVstup. Example with dimVstup 2: "q 1 2" is added, while "q 1 2 3" and "q 1 x"
        /// are dropped without notice.
        /// </summary>
        private void spracujRiadokVstup(ref String line)
        {
            line = line.TrimEnd();
            line = line.TrimStart();

            String[] prvyRiadok = line.Split(' ', '\t');
            double tmp_hodnota;
            List<double> tmp_vektor = new List<double>();

            //citanie patternov
            for (int i = 1; i < prvyRiadok.Length; i++)
            {
                if (prvyRiadok[i] == "")
                    continue;
                else if (Double.TryParse(prvyRiadok[i], out tmp_hodnota))
                    tmp_vektor.Add(tmp_hodnota);
                else
                    return; // pokial na vsetkych miestach nie su cisla, skonci citanie vsupnych vzorov
            }

            if (tmp_vektor.Count == dimVstup)
            {
                vstup.Add(tmp_vektor);
                nazvyVstupneVektory.Add(prvyRiadok[0]);
            }
        }


        /// <summary>
        /// Parses the first line of a file with desired outputs. The part before ';' is read like
        /// an input-only line (label, then numbers), and a bad token in either part returns before
        /// anything is stored and stops the whole read. Example: "p1 0.2 0.4;1 0" gives input [0.2,
        /// 0.4], output [1, 0], dimVstup 2 and dimPozadovanyVystup 2.
        /// </summary>
        private void spracujPrvyRiadokVstupVystup(ref String[] vzor_vystup, ref StreamReader stream_reader)
        {
            String[] prvyRiadokVstup = vzor_vystup[0].Split(' ', '\t');
            double tmp_hodnota;
            List<double> tmp_vektor = new List<double>();

            //citanie patternov
            for (int i = 1; i < prvyRiadokVstup.Length; i++)
            {
                if (prvyRiadokVstup[i] == "")
                    continue;
                else if (Double.TryParse(prvyRiadokVstup[i], out tmp_hodnota))
                    tmp_vektor.Add(tmp_hodnota);
                else
                    return; // pokial na vsetkych miestach nie su cisla, skonci citanie vsupnych vzorov
            }


            // Output tokens are read from index 0 because the part after ';' carries no label.
            String[] prvyRiadokVystup = vzor_vystup[1].Split(' ', '\t');
            double tmp_pozadovany_vystup;
            List<double> tmp_pozadovany_vektor = new List<double>();

            // citanie vzoru pozadovaneho vystupu
            for (int i = 0; i < prvyRiadokVystup.Length; i++)
            {
                if (prvyRiadokVystup[i] == "")
                    continue;
                else if (Double.TryParse(prvyRiadokVystup[i], out tmp_pozadovany_vystup))
                    tmp_pozadovany_vektor.Add(tmp_pozadovany_vystup);
                else
                    return; // pokial na vsetkych miestach nie su cisla, skonci citanie vsupnych vzorov
            }


            // Only the input count is checked here; the output length, whatever it is, becomes
            // dimPozadovanyVystup.
            if (tmp_vektor.Count > 1)
            {
                vstup.Add(tmp_vektor);
                dimVstup = tmp_vektor.Count;

                pozadovanyVystup.Add(tmp_pozadovany_vektor);
                dimPozadovanyVystup = tmp_pozadovany_vektor.Count;
                nazvyVstupneVektory.Add(prvyRiadokVstup[0]);

            }

            // citanie ostatnych riadkov
            String line = stream_reader.ReadLine();
            // Remaining lines go to spracujRiadokVstupVystup one at a time; lines that are exactly
            // empty are skipped.
            while (line != null)
            {
                if (line != "")
                    spracujRiadokVstupVystup(ref line);
                line = stream_reader.ReadLine();
            }
        }

        /// <summary>
        /// Parses one later line of a file with outputs. A later line with no ';' has no riadok[1],
        /// so indexing it throws and ends the whole load in the caller's catch. A row is kept only
        /// when both parts match the first row's lengths; for example, with dims 2 and 1, "q 3 4;1"
        /// is kept and "q 3 4;1 0" is dropped.
        /// </summary>
        private void spracujRiadokVstupVystup(ref String line)
        {
            line = line.TrimEnd();
            line = line.TrimStart();

            String[] riadok = line.Split(';');

            String[] prvyRiadokVstup = riadok[0].Split(' ', '\t');
            double tmp_hodnota;
            List<double> tmp_vektor = new List<double>();

            //citanie patternov
            for (int i = 1; i < prvyRiadokVstup.Length; i++)
            {
                if (prvyRiadokVstup[i] == "")
                    continue;
                else if (Double.TryParse(prvyRiadokVstup[i], out tmp_hodnota))
                    tmp_vektor.Add(tmp_hodnota);
                else
                    return; // pokial na vsetkych miestach nie su cisla, skonci citanie vsupnych vzorov
            }


            String[] prvyRiadokVystup = riadok[1].Split(' ', '\t');
            double tmp_pozadovany_vystup;
            List<double> tmp_pozadovany_vektor = new List<double>();

            // citanie vzoru pozadovaneho vystupu
            for (int i = 0; i < prvyRiadokVystup.Length; i++)
            {
                if (prvyRiadokVystup[i] == "")
                    continue;
                else if (Double.TryParse(prvyRiadokVystup[i], out tmp_pozadovany_vystup))
                    tmp_pozadovany_vektor.Add(tmp_pozadovany_vystup);
                else
                    return; // pokial na vsetkych miestach nie su cisla, skonci citanie vsupnych vzorov
            }


            if (tmp_vektor.Count == dimVstup && tmp_pozadovany_vektor.Count == dimPozadovanyVystup)
            {
                vstup.Add(tmp_vektor);
                pozadovanyVystup.Add(tmp_pozadovany_vektor);
                nazvyVstupneVektory.Add(prvyRiadokVstup[0]);

            }
        }



        //transformuj data do rozsahu od [0..1]
        private List<List<double>> transformujData(List<List<double>> data, out List<minMax> minMaxHodnoty)
        {
            // Works in two passes: first it finds the minimum and maximum of every column over all
            // rows, then it maps each value to (x − min) / (max − min). Example: a column of 2, 4,
            // 6 gives min 2, max 6 and the values 0, 0.5, 1. The input lists are left unchanged; a
            // new row list and a new minMaxHodnoty with one minMax per column are built.
            minMaxHodnoty = new List<minMax>();
            List<double> vektor_new;
            List<List<double>> newData = new List<List<double>>();

            // The column count comes from row 0, so data must hold at least one row and every row
            // at least that many values; extra values in a longer row are ignored.
            int dim = data[0].Count; // poc. dimenzii obr. vstupu

            // zisťovanie min max pre kazdy stlpec (tym padom kazdu vstupnu dimenziu)
            for (int j = 0; j < dim; j++)
            {
                // Starting from the opposite extremes makes the first row's value replace both
                // bounds.
                double min = Double.MaxValue;
                double max = Double.MinValue;
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i][j] < min)
                        min = data[i][j];
                    if (data[i][j] > max)
                        max = data[i][j];
                }

                var newMinMax = new minMax(min, max);
                minMaxHodnoty.Add(newMinMax);
            }

            // transformacia hodnot do intervalu <0..1> s vyuzitim min max
            for (int i = 0; i < data.Count; ++i )
            {
                vektor_new = new List<double>();
                for (int j = 0; j < dim; j++)
                {
                    // For example, a column of all 3s maps to all 1s instead of dividing 0 by 0.
                    if (minMaxHodnoty[j].min == minMaxHodnoty[j].max) // min sa rovna max (min = data[i][j] = max) -- delenie by bolo nedefinovane
                        vektor_new.Add(1);
                    else
                        vektor_new.Add((data[i][j] - minMaxHodnoty[j].min) / (minMaxHodnoty[j].max - minMaxHodnoty[j].min));
                }
                newData.Add(vektor_new);
            }

            return newData;
        }
        

        // zpristupnenie tlacidiel (hlavneho okna) podla typu vstupneho suboru
        private void spristupniPolozkyOkna_VsetkyMetody()
        {
            // Used in training mode when the data has desired outputs: every run and settings
            // button and the model loader are enabled. Save buttons are left as they are; they are
            // turned on by the run handlers and by PouzitModelRadioButton_Checked.
            KMeansButton.IsEnabled = true;
            KmeansNastavenieButton.IsEnabled = true;
            FCMButton.IsEnabled = true;
            FCMNastavenieButton.IsEnabled = true;
            KohonenovaMapaButton.IsEnabled = true;
            KohonenNastaveniaButton.IsEnabled = true;
            RastucaMriezkaButton.IsEnabled = true;
            RastMriezkaNastaveniaButton.IsEnabled = true;
            neuronovyPlynButton.IsEnabled = true;
            NeurPlynNastaveniaButton.IsEnabled = true;
            RbfButton.IsEnabled = true;
            RBFNastaveniaButton.IsEnabled = true;
            RANEKFButton.IsEnabled = true;
            RANEKFNAstaveniaButton.IsEnabled = true;
            EMRANButton.IsEnabled = true;
            EMRANNastaveniaButton.IsEnabled = true;
            GAPButton.IsEnabled = true;
            GAPNastaveniaButton.IsEnabled = true;
            nacitatModelButton.IsEnabled = true;

            // nastavenie checkboxu podla globalnych nastaveni; uzivatelom je mozne zapnut tuto moznost iba v pripade 2-dimenzionalnych dat
            if (vstupneHodnoty.vstupData[0].Count == 2)
            {
                textVysledokCheckBox.IsEnabled = true;
                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                    textVysledokCheckBox.IsChecked = true;
                else
                    textVysledokCheckBox.IsChecked = false;
            }
            else
            {
                textVysledokCheckBox.IsEnabled = false;
                textVysledokCheckBox.IsChecked = true;
                vstupneHodnoty.TextVypisVysledkovCheckbox = true;
            }
        }

        private void spristupniPolozkyOkna_MetodyBezVystupov()
        {
            // Training mode for data without desired outputs: the clustering methods are enabled,
            // while the RBF, RANEKF, EMRAN and GAP buttons stay disabled because their handlers
            // transform vstupneHodnoty.vystupData. The checkbox follows the same rule as in
            // spristupniPolozkyOkna_VsetkyMetody.
            KMeansButton.IsEnabled = true;
            KmeansNastavenieButton.IsEnabled = true;
            FCMButton.IsEnabled = true;
            FCMNastavenieButton.IsEnabled = true;
            KohonenovaMapaButton.IsEnabled = true;
            KohonenNastaveniaButton.IsEnabled = true;
            RastucaMriezkaButton.IsEnabled = true;
            RastMriezkaNastaveniaButton.IsEnabled = true;
            neuronovyPlynButton.IsEnabled = true;
            NeurPlynNastaveniaButton.IsEnabled = true;
            RbfButton.IsEnabled = false;
            RBFNastaveniaButton.IsEnabled = false;
            RANEKFButton.IsEnabled = false;
            RANEKFNAstaveniaButton.IsEnabled = false;
            EMRANButton.IsEnabled = false;
            EMRANNastaveniaButton.IsEnabled = false;
            GAPButton.IsEnabled = false;
            GAPNastaveniaButton.IsEnabled = false;
            nacitatModelButton.IsEnabled = true;

            // nastavenie checkboxu podla globalnych nastaveni; uzivatelom je mozne zapnut tuto moznost iba v pripade 2-dimenzionalnych dat
            if (vstupneHodnoty.vstupData[0].Count == 2)
            {
                textVysledokCheckBox.IsEnabled = true;
                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                    textVysledokCheckBox.IsChecked = true;
                else
                    textVysledokCheckBox.IsChecked = false;
            }
            else
            {
                textVysledokCheckBox.IsEnabled = false;
                textVysledokCheckBox.IsChecked = true;
                vstupneHodnoty.TextVypisVysledkovCheckbox = true;
            }
        }


        // generovanie dat 
        private void generovatDataButton_Click(object sender, RoutedEventArgs e)
        {
            // zavrie formular zobrazovaci data
            if (vF != null)
                vF.Close();

            // otvorenie formulara generovanie dat
            nastavenieGenerovatData genData = new nastavenieGenerovatData();
            // The generator dialog is modal. This handler changes no data itself; only when the
            // dialog returns true does it refresh the buttons through the current mode's handler,
            // which reads vstupneHodnoty.
            genData.ShowDialog();

            if (genData.DialogResult != true)
                return;

            if (UcitModelRadioButton.IsChecked == true)
                UcitModelRadioButton_Checked(sender, e);
            else
                PouzitModelRadioButton_Checked(sender, e);
        }


        private void ulozData()
        {
            try
            {
                using (StreamWriter outputfile = new StreamWriter("output.txt"))
                {
                    for (int i = 0; i < vysledky.Count; i++)
                        outputfile.WriteLine(vysledky[i]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



        //-------------------------------------------------------------
        // metoda k-priemerov
        //-------------------------------------------------------------
        private void KMeansButton_Click(object sender, RoutedEventArgs e)
        {
            // Kmeans receives the raw rows, the scaled rows and the column min/max from the shared
            // store. Three paths follow: apply a loaded model, train once with
            // KmeansPocetKlastrov, or search over the cluster count.
            Kmeans kMeans = new Kmeans(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty);

            // The loaded model is used only in model mode and only if a KMeans model file was
            // read; in every other case the method trains.
            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.KmeansNacitanyModel == true)
                kMeans.pouziKMeansModel(true);

            else if (vstupneHodnoty.KmeansOptPocetKlastrovCheckbox == false)
                kMeans.ucenie(vstupneHodnoty.KmeansPocetKlastrov, true, true);
            else
            {
                // The search trains once per count with drawing off and treats ucenie's return
                // value as an error curve. For each new count it takes the slope angle atan(1 /
                // (previous error − current error)) in degrees; the previous point's turn is its
                // incoming angle + 180 − this angle, and the smallest turn wins. Example: errors
                // 10, 4, 3 for counts 2, 3, 4 give angles 9.46 and 45, turns 170.54 at count 2 and
                // 144.46 at count 3, so count 3 is chosen.
                int bestPocetKlastrov = 1;
                List<errorKMeans> errors = new List<errorKMeans>();
                double minAngle = Double.MaxValue;

                for (int pocetKlastrov = vstupneHodnoty.KmeansPocetMinKlastrov; pocetKlastrov < vstupneHodnoty.KmeansPocetMaxKlastrov + 1; pocetKlastrov++)
                {
                    double returnkMeansError = kMeans.ucenie(pocetKlastrov, false, false);

                    double angle = 0;
                    if (errors.Count != 0)
                    {
                        // Equal consecutive errors give a zero divisor; in double arithmetic this
                        // yields infinity and an angle of 90 degrees rather than an exception. A
                        // rising error gives a negative angle.
                        double quotient = 1 / (errors[errors.Count - 1].error - returnkMeansError);
                        angle = Math.Atan(quotient) * 180 / Math.PI; //from rad to degree

                        double newAngle = errors[errors.Count - 1].uhol + 90 - angle + 90;
                        // The uhol of the latest entry holds its incoming slope angle until the
                        // next count is trained; it is then overwritten with the turn angle, which
                        // is not read again.
                        errors[errors.Count - 1] = new errorKMeans(errors[errors.Count - 1].error, errors[errors.Count - 1].pocetKlastrov, newAngle);

                        if (minAngle > newAngle)
                        {
                            minAngle = newAngle;
                            bestPocetKlastrov = pocetKlastrov - 1;
                        }
                    }

                    errorKMeans err = new errorKMeans(returnkMeansError, pocetKlastrov, angle);
                    errors.Add(err);
                }

                // The bend rule can pick counts only up to the maximum minus one, and a winner
                // equal to the minimum is replaced by the maximum; for example, a range of 2..6
                // with the sharpest turn at 2 trains 6 clusters. A range with a single count
                // computes no turn and keeps the start value 1.
                if (bestPocetKlastrov == vstupneHodnoty.KmeansPocetMinKlastrov)
                    bestPocetKlastrov = vstupneHodnoty.KmeansPocetMaxKlastrov;
                // The final run repeats training with the chosen count and both flags set to true.
                kMeans.ucenie(bestPocetKlastrov, true, true); // konecne -- vola vykreslenie vysledkov 
            }
            // After any run the model can be saved, and both modes become selectable.
            KMeansUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }



        //-------------------------------------------------------------
        // metoda FCM
        //-------------------------------------------------------------
        private void FCMButton_Click(object sender, RoutedEventArgs e)
        {
            // FCM additionally receives FCMFuzzyParameter and FCMUkoncovacieKriterium from the
            // settings; it follows the same three paths as KMeansButton_Click.
            FCM fcm = new FCM(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, 
                              vstupneHodnoty.FCMFuzzyParameter, vstupneHodnoty.FCMUkoncovacieKriterium);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.FCMNacitanyModel == true)
                fcm.pouziFCMModel(true);
            else if (vstupneHodnoty.FCMOptPocetKlastrovCheckbox == false)
                fcm.ucenie(vstupneHodnoty.FCMPocetKlastrov, true);
            else
            {
                int bestPocetKlastrov = 0;
                // vyber vhodneho algoritmu
                if (vstupneHodnoty.FCMEntropiaClenskejFunkcie)
                {
                    var newH = Double.MinValue; // entropia aktualna
                    for (int pocetKlastrov = vstupneHodnoty.FCMPocetMinKlastrov; pocetKlastrov < vstupneHodnoty.FCMPocetMaxKlastrov + 1; pocetKlastrov++)
                    {
                        double h = fcm.ucenie(pocetKlastrov, false);
                        if (h > newH)
                        {
                            newH = h;
                            bestPocetKlastrov = pocetKlastrov;
                        }
                    }
                }
                else
                {
                    var newValidCoefficient = Double.MinValue;
                    for (int pocetKlastrov = vstupneHodnoty.FCMPocetMinKlastrov; pocetKlastrov < vstupneHodnoty.FCMPocetMaxKlastrov + 1; pocetKlastrov++)
                    {
                        double h = fcm.ucenie(pocetKlastrov, false);
                        // Called right after ucenie, so the maxima (one per data row) belong to
                        // the model just trained with pocetKlastrov clusters.
                        List<double> maxPrvkyClenskaMatica = fcm.vratMaxPrvkyStlpcochClenskejMatice();

                        var coefficient = WindhamProporcnyIndex(maxPrvkyClenskaMatica, pocetKlastrov);

                        if (coefficient > newValidCoefficient)
                        {
                            newValidCoefficient = coefficient;
                            bestPocetKlastrov = pocetKlastrov;
                        }
                    }
                }
                // The final run retrains with the chosen count and drawing on.
                fcm.ucenie(bestPocetKlastrov, true);
            }
            FCMUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }


        /// <summary>
        /// For each data row j with m = maxPrvkyClenskaMatica[j], it sums (−1)^(k+1) · C(c, k) · (1
        /// − k·m)^(c − 1) for k = 1 … floor(1/m), adds e raised to that sum, and returns the
        /// negated total. Example with c = 2: m = 0.8 runs only k = 1, giving 0.4 and e^0.4 ≈ 1.49;
        /// m = 0.5 gives 1 + 0 = 1 and e ≈ 2.72. The list needs one entry per row of
        /// vstupDataTransform, each in (0, 1]. Because of the negation, the caller's largest pick
        /// is the smallest sum.
        /// </summary>
        private double WindhamProporcnyIndex(List<double> maxPrvkyClenskaMatica, int pocetKlastrov)
        {
            double returnValue = 0;

            for (int j = 0; j < vstupneHodnoty.vstupDataTransform.Count; j++)
            {
                double value = 0;
                for (int k = 1; k < Math.Truncate(1 / maxPrvkyClenskaMatica[j]) + 1; k++)
                    value += Math.Pow(-1, k + 1) * kombinacneCislo(pocetKlastrov, k) * 
                                                            Math.Pow(1 - k * maxPrvkyClenskaMatica[j], pocetKlastrov - 1);

                returnValue += Math.Exp(value);
            }

            return returnValue * -1;
        }


        /// <summary>
        /// Returns n! as a double by multiplying n down to 1, e.g. 4 gives 24, and 0 gives 1. A
        /// double stays finite up to 170!, and larger n gives infinity; a negative n returns n
        /// itself because the loop does not run.
        /// </summary>
        private double faktorial(int n)
        {
            if (n == 0)
                return 1;
            else
            {
                double returnValue = n;
                for (int i = n - 1; i > 0; i--)
                {
                    returnValue *= i;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Binomial coefficient n! / (k! · (n − k)!), e.g. (4, 2) = 24 / (2 · 2) = 6; it is
        /// computed entirely in doubles through faktorial.
        /// </summary>
        private double kombinacneCislo(int n, int k)
        {
            return faktorial(n) / (faktorial(k) * faktorial(n-k));
        }


        // --------------------------------------------------------------
        // Kohonenova mapa
        // --------------------------------------------------------------
        private void KohonenovaMapaButton_Click(object sender, RoutedEventArgs e)
        {
            // KohonenMap also receives the grid width, height and iteration count from the
            // settings. There is no count search here: the map either applies a loaded model or
            // trains once with drawing on.
            KohonenMap kohonen = new KohonenMap(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty,
                                                vstupneHodnoty.KohonenSirkaMriezky, vstupneHodnoty.KohonenVyskaMriezky, vstupneHodnoty.KohonenPocetIteracii);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.KohonenNacitanyModel == true)
                kohonen.pouziNaucenyModel(true);
            else
                kohonen.uciaciProces(true);

            KohonenMapaUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }



        // --------------------------------------------------------------
        // Rastuca mriezka
        // --------------------------------------------------------------
        private void rastucaMriezkaButton_Click(object sender, RoutedEventArgs e)
        {
            // KM_RastucaMriezka is built with RastMriezMaxPocetNeuron and follows the same
            // use-or-train choice as KohonenovaMapaButton_Click.
            KM_RastucaMriezka rastMriezka = new KM_RastucaMriezka(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty,
                                                                  vstupneHodnoty.RastMriezMaxPocetNeuron);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.RastMriezkaNacitanyModel == true)
                rastMriezka.pouziNaucenyModel(true);
            else
                rastMriezka.uciaciProces(true);

            RastMriezUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }

        // --------------------------------------------------------------
        // NeuronovyPlyn
        // --------------------------------------------------------------
        private void neuronovyPlynButton_Click(object sender, RoutedEventArgs e)
        {
            // KM_NeuronovyPlyn is built with NeurPlynMaxPocetNeuron and follows the same
            // use-or-train choice.
            KM_NeuronovyPlyn neurPlyn = new KM_NeuronovyPlyn(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty,
                                                             vstupneHodnoty.NeurPlynMaxPocetNeuron);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.NeurPlynNacitanyModel == true)
                neurPlyn.pouziNaucenyModel(true);
            else
                neurPlyn.uciaciProces(true);

            NeurPlynUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }

        // --------------------------------------------------------------
        // RBF siet
        // --------------------------------------------------------------
        private void rbfBbutton_Click(object sender, RoutedEventArgs e)
        {
            // The desired outputs are rescaled on every click, replacing vystupDataTransform and
            // vystupMinMaxHodnoty in the shared store before RBF is built. vystupData must be
            // non-null; both enabling paths keep this button disabled otherwise.
            vstupneHodnoty.vystupDataTransform = transformujData(vstupneHodnoty.vystupData, out vstupneHodnoty.vystupMinMaxHodnoty);
            RBF rbf = new RBF(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, vstupneHodnoty.vystupDataTransform);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.RBFNacitanyModel == true)
                rbf.pouziRBFModel(true);
            else
            {
                // Training is followed by spracujVektory on the scaled inputs, so a freshly
                // trained network is run over the same rows it learned from.
                rbf.ucenie();
                rbf.spracujVektory(vstupneHodnoty.vstupDataTransform);
            }
            RBFUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }

        // --------------------------------------------------------
        // RBFAdaptTopologia
        // --------------------------------------------------------

        // RAN+EKF
        private void RANEKFButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same output rescaling as rbfBbutton_Click. One RBFAdaptTopologia class
            // serves RANEKF, EMRAN and GAP; each handler picks the matching model flag, training
            // method and label string passed to spracujVektory.
            vstupneHodnoty.vystupDataTransform = transformujData(vstupneHodnoty.vystupData, out vstupneHodnoty.vystupMinMaxHodnoty);
            RBFAdaptTopologia rbfAdaptTopologia = new RBFAdaptTopologia(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, vstupneHodnoty.vystupDataTransform);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.RANEKFNacitanyModel == true)
                rbfAdaptTopologia.pouziRANEKFModel(true);
            else
            {
                rbfAdaptTopologia.RANEKFUciaciProces();
                rbfAdaptTopologia.spracujVektory(vstupneHodnoty.vstupDataTransform, "RANEKF-RBF");
            }
            RANEKFUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }

        // EMRAN
        private void EMRANButton_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as RANEKFButton_Click, with EMRANNacitanyModel, EMRANUciaciProces and
            // the "EMRAN-RBF" label.
            vstupneHodnoty.vystupDataTransform = transformujData(vstupneHodnoty.vystupData, out vstupneHodnoty.vystupMinMaxHodnoty);
            RBFAdaptTopologia rbfAdaptTopologia = new RBFAdaptTopologia(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, vstupneHodnoty.vystupDataTransform);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.EMRANNacitanyModel == true)
                rbfAdaptTopologia.pouziEMRANModel(true);
            else
            {
                rbfAdaptTopologia.EMRANUciaciProces();
                rbfAdaptTopologia.spracujVektory(vstupneHodnoty.vstupDataTransform, "EMRAN-RBF");
            }
            EMRANUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }

        // GAP
        private void GAPButton_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as RANEKFButton_Click, with GAPNacitanyModel, gapUciaciProces and the
            // "GAP-RBF" label.
            vstupneHodnoty.vystupDataTransform = transformujData(vstupneHodnoty.vystupData, out vstupneHodnoty.vystupMinMaxHodnoty);
            RBFAdaptTopologia rbfAdaptTopologia = new RBFAdaptTopologia(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, vstupneHodnoty.vystupDataTransform);

            if (PouzitModelRadioButton.IsChecked == true && vstupneHodnoty.GAPNacitanyModel == true)
                rbfAdaptTopologia.pouziGAPModel(true);
            else
            {
                rbfAdaptTopologia.gapUciaciProces();
                rbfAdaptTopologia.spracujVektory(vstupneHodnoty.vstupDataTransform, "GAP-RBF");
            }
            GapUlozitButton.IsEnabled = true;
            UcitModelRadioButton.IsEnabled = true;
            PouzitModelRadioButton.IsEnabled = true;
        }


        // --------------------------------------------------------------------    NASTAVENIA

        // nastavenia pre "kmeans"
        private void KmeansNastavenieButton_Click(object sender, RoutedEventArgs e)
        {
            // Settings windows open with Show, not ShowDialog, so the main window stays usable and
            // each click opens another instance; the run handlers read their parameters from
            // vstupneHodnoty at the time of the click.
            nastaveniaKmeans nastavKmeans = new nastaveniaKmeans();
            nastavKmeans.Show();
        }

        // nastavenia pre "fcm"
        private void FCMNastavenieButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaFCM nastavFCM = new nastaveniaFCM();
            nastavFCM.Show();
        }

        // nastavenia pre kohonenovu mapu
        private void KohonenNastaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaKohonen nastavKohonen = new nastaveniaKohonen();
            nastavKohonen.Show();
        }

        // nastavenia pre rastucu mriezku
        private void RastMriezkaNastaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaRastMriezka nastavRastMriezka = new nastaveniaRastMriezka();
            nastavRastMriezka.Show();
        }

        // nastavenia pre neuronovy plyn
        private void NeurPlynNastaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaNeurPlyn nastavNeurPlyn = new nastaveniaNeurPlyn();
            nastavNeurPlyn.Show();
        }

        // nastavenia pre RBF
        private void RBFNastaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaRBF nastavRBF = new nastaveniaRBF();
            nastavRBF.Show();
        }

        // nastavenia pre RANEKF
        private void RANEKFNAstaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaRANEKF nastavRANEKF = new nastaveniaRANEKF();
            nastavRANEKF.Show();
        }

        // nastavenia pre EMRAN
        private void EMRANNastaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaEMRAN nastavEMRAN = new nastaveniaEMRAN();
            nastavEMRAN.Show();
        }

        // nastavenia pre GAP
        private void GAPNastaveniaButton_Click(object sender, RoutedEventArgs e)
        {
            nastaveniaGAP nastavGAP = new nastaveniaGAP();
            nastavGAP.Show();
        }

        // vypis vysledkov v grafe -- True vsetky typy klastrovania (okrem RBF, RANEKF, EMRAN, GAP) sa vypisu na formular ako text
        private void textVysledokCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Flips the shared flag in step with the checkbox's own toggle. The two stay in
            // agreement because the enabling methods set IsChecked from the flag, or force both to
            // true, whenever buttons are refreshed.
            if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                vstupneHodnoty.TextVypisVysledkovCheckbox = false;
            else
                vstupneHodnoty.TextVypisVysledkovCheckbox = true;
        }

        // Ulozenie modelu 
        private void KMeansUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Writes the layout read back by nacitajKMeansModel: the header "KMeans", which
            // nacitajModel matches exactly, then one line per model row with values rounded to 5
            // decimals, each followed by a space. Numbers are written in the current culture's
            // format, which is also the format Double.TryParse uses in the loader.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "KMeans";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                // Passing false makes StreamWriter overwrite an existing file rather than append
                // to it.
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("KMeans");

                    for (int i = 0; i < vstupneHodnoty.KMeansModel.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.KMeansModel[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.KMeansModel[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }

        private void FCMUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Same layout with the header "FCM", read back by nacitajFCMModel.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "FCM";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("FCM");

                    for (int i = 0; i < vstupneHodnoty.FCMModel.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.FCMModel[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.FCMModel[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }

        private void KohMapaUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Same layout with the header "KOHONENMAPA", read back by nacitajKohonenMapaModel.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "KohonenMapa";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("KOHONENMAPA");

                    for (int i = 0; i < vstupneHodnoty.KohonenModel.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.KohonenModel[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.KohonenModel[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }

        private void RastMriezUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // The header "RASTUCAMRIEZKA" is followed by a line with the grid width and height,
            // which nacitajRastMriezkaModel reads back with Int32.Parse before the rows.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "RastMriezka";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("RASTUCAMRIEZKA");
                    outputfile.WriteLine(vstupneHodnoty.RastMriezkaModelSirka + " " + vstupneHodnoty.RastMriezkaModelVyska);

                    for (int i = 0; i < vstupneHodnoty.RastMriezkaModel.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.RastMriezkaModel[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.RastMriezkaModel[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }


        private void NeurPlynUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Same layout with the header "NEURONOVEPLYNY", read back by nacitajNeurPlynModel.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "NeurPlyn";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("NEURONOVEPLYNY");

                    for (int i = 0; i < vstupneHodnoty.NeurPlynModel.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.NeurPlynModel[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.NeurPlynModel[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }


        private void RBFUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Layout: the header "RBF", one line per unit with its width first and then its centre
            // values, a "VAHY" line, then the weight rows. nacitajRBFModel keeps a file only when
            // the number of unit lines equals the number of weight rows, so RBFModelVahy must hold
            // one row per unit for the saved file to load again.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "RBF";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("RBF");

                    for (int i = 0; i < vstupneHodnoty.RBFModelRBFJednotky.Count; i++)
                    {
                        outputfile.Write(Math.Round(vstupneHodnoty.RBFModelRBFJednotky[i].sirkaRbfJednotky, 5) + " ");
                        for (int j = 0; j < vstupneHodnoty.RBFModelRBFJednotky[i].stred.Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.RBFModelRBFJednotky[i].stred[j], 5) + " ");
                        outputfile.WriteLine();
                    }
                    outputfile.WriteLine("VAHY");
                    for (int i = 0; i < vstupneHodnoty.RBFModelVahy.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.RBFModelVahy[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.RBFModelVahy[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }

                }
            }
        }

        private void RANEKFUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Same layout as RBFUlozitButton_Click with the header "RANEKF", read back by
            // nacitajRANEKFModel under the same count rule.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "RANEKF";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("RANEKF");

                    for (int i = 0; i < vstupneHodnoty.RANEKFModelRBFJednotky.Count; i++)
                    {
                        outputfile.Write(Math.Round(vstupneHodnoty.RANEKFModelRBFJednotky[i].sirkaRbfJednotky, 5) + " ");
                        for (int j = 0; j < vstupneHodnoty.RANEKFModelRBFJednotky[i].stred.Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.RANEKFModelRBFJednotky[i].stred[j], 5) + " ");
                        outputfile.WriteLine();
                    }
                    outputfile.WriteLine("VAHY");
                    for (int i = 0; i < vstupneHodnoty.RANEKFModelVahy.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.RANEKFModelVahy[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.RANEKFModelVahy[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }


        private void EMRANUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Same layout with the header "EMRAN", read back by nacitajEMRANModel.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "EMRAN";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("EMRAN");

                    for (int i = 0; i < vstupneHodnoty.EMRANModelRBFJednotky.Count; i++)
                    {
                        outputfile.Write(Math.Round(vstupneHodnoty.EMRANModelRBFJednotky[i].sirkaRbfJednotky, 5) + " ");
                        for (int j = 0; j < vstupneHodnoty.EMRANModelRBFJednotky[i].stred.Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.EMRANModelRBFJednotky[i].stred[j], 5) + " ");
                        outputfile.WriteLine();
                    }
                    outputfile.WriteLine("VAHY");
                    for (int i = 0; i < vstupneHodnoty.EMRANModelVahy.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.EMRANModelVahy[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.EMRANModelVahy[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }


        private void GapUlozitButton_Click(object sender, RoutedEventArgs e)
        {
            // Same layout with the header "GAP", read back by nacitajGAPModel.
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.FileName = "GAP";
            fileDialog.Filter = "Textový súbor|*.txt";
            fileDialog.Title = "Uložiť ako";
            bool? vysledokDialogu = fileDialog.ShowDialog();

            if (vysledokDialogu == true && fileDialog.FileName != "")
            {
                using (StreamWriter outputfile = new StreamWriter(fileDialog.FileName, false))
                {
                    outputfile.WriteLine("GAP");

                    for (int i = 0; i < vstupneHodnoty.GAPModelRBFJednotky.Count; i++)
                    {
                        outputfile.Write(Math.Round(vstupneHodnoty.GAPModelRBFJednotky[i].sirkaRbfJednotky, 5) + " ");
                        for (int j = 0; j < vstupneHodnoty.GAPModelRBFJednotky[i].stred.Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.GAPModelRBFJednotky[i].stred[j], 5) + " ");
                        outputfile.WriteLine();
                    }
                    outputfile.WriteLine("VAHY");
                    for (int i = 0; i < vstupneHodnoty.GAPModelVahy.Count; i++)
                    {
                        for (int j = 0; j < vstupneHodnoty.GAPModelVahy[i].Count; j++)
                            outputfile.Write(Math.Round(vstupneHodnoty.GAPModelVahy[i][j], 5) + " ");
                        outputfile.WriteLine();
                    }
                }
            }
        }

        // Volba ucenie modelu alebo pouzitie naucenoho modelu
        private void UcitModelRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Training mode: all method buttons are disabled, then the set that fits the data is
            // enabled, with the output-based methods included only when vystupData exists. Without
            // loaded input nothing is changed, so the buttons keep their current state.
            if (vstupneHodnoty.vstupData != null)
            {
                znepristupniVsetkyTlacidla();
                if (vstupneHodnoty.vystupData == null)
                    spristupniPolozkyOkna_MetodyBezVystupov();
                else
                    spristupniPolozkyOkna_VsetkyMetody();
            }
        }

        /// <summary>
        /// Model mode: everything is disabled, then each method's run, settings and save buttons
        /// are enabled only if its model is present in vstupneHodnoty. RBF, RANEKF, EMRAN and GAP
        /// additionally need vystupData and both parts of their model. Without input data all
        /// buttons stay disabled.
        /// </summary>
        private void PouzitModelRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            znepristupniVsetkyTlacidla();
            if (vstupneHodnoty.vstupData != null)
            {
                // kontrola ci je kazdy druh modelu nacitany
                if (vstupneHodnoty.KMeansModel != null)
                {
                    KMeansButton.IsEnabled = true;
                    KmeansNastavenieButton.IsEnabled = true;
                    KMeansUlozitButton.IsEnabled = true;
                }

                if (vstupneHodnoty.FCMModel != null)
                {
                    FCMButton.IsEnabled = true;
                    FCMNastavenieButton.IsEnabled = true;
                    FCMUlozitButton.IsEnabled = true;
                }

                if (vstupneHodnoty.KohonenModel != null)
                {
                    KohonenovaMapaButton.IsEnabled = true;
                    KohonenNastaveniaButton.IsEnabled = true;
                    KohonenMapaUlozitButton.IsEnabled = true;
                }

                if (vstupneHodnoty.RastMriezkaModel != null)
                {
                    RastucaMriezkaButton.IsEnabled = true;
                    RastMriezkaNastaveniaButton.IsEnabled = true;
                    RastMriezUlozitButton.IsEnabled = true;
                }

                if (vstupneHodnoty.NeurPlynModel != null)
                {
                    neuronovyPlynButton.IsEnabled = true;
                    NeurPlynNastaveniaButton.IsEnabled = true;
                    NeurPlynUlozitButton.IsEnabled = true;
                }

                if (vstupneHodnoty.vystupData != null)
                {
                    if (vstupneHodnoty.RBFModelRBFJednotky != null && vstupneHodnoty.RBFModelVahy != null)
                    {
                        RbfButton.IsEnabled = true;
                        RBFNastaveniaButton.IsEnabled = true;
                        RBFUlozitButton.IsEnabled = true;
                    }

                    if (vstupneHodnoty.RANEKFModelRBFJednotky != null && vstupneHodnoty.RANEKFModelVahy != null)
                    {
                        RANEKFButton.IsEnabled = true;
                        RANEKFNAstaveniaButton.IsEnabled = true;
                        RANEKFUlozitButton.IsEnabled = true;
                    }

                    if (vstupneHodnoty.EMRANModelRBFJednotky != null && vstupneHodnoty.EMRANModelVahy != null)
                    {
                        EMRANButton.IsEnabled = true;
                        EMRANNastaveniaButton.IsEnabled = true;
                        EMRANUlozitButton.IsEnabled = true;
                    }

                    if (vstupneHodnoty.GAPModelRBFJednotky != null && vstupneHodnoty.GAPModelVahy != null)
                    {
                        GAPButton.IsEnabled = true;
                        GAPNastaveniaButton.IsEnabled = true;
                        GapUlozitButton.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turns off the run, settings and save buttons of all nine methods; nacitatModelButton and
        /// the two mode radios are not touched, so loading a model stays possible.
        /// </summary>
        private void znepristupniVsetkyTlacidla()
        {
            KMeansButton.IsEnabled = false;
            KmeansNastavenieButton.IsEnabled = false;
            KMeansUlozitButton.IsEnabled = false;

            FCMButton.IsEnabled = false;
            FCMNastavenieButton.IsEnabled = false;
            FCMUlozitButton.IsEnabled = false;

            KohonenovaMapaButton.IsEnabled = false;
            KohonenNastaveniaButton.IsEnabled = false;
            KohonenMapaUlozitButton.IsEnabled = false;

            RastucaMriezkaButton.IsEnabled = false;
            RastMriezkaNastaveniaButton.IsEnabled = false;
            RastMriezUlozitButton.IsEnabled = false;

            neuronovyPlynButton.IsEnabled = false;
            NeurPlynNastaveniaButton.IsEnabled = false;
            NeurPlynUlozitButton.IsEnabled = false;

            RbfButton.IsEnabled = false;
            RBFNastaveniaButton.IsEnabled = false;
            RBFUlozitButton.IsEnabled = false;

            RANEKFButton.IsEnabled = false;
            RANEKFNAstaveniaButton.IsEnabled = false;
            RANEKFUlozitButton.IsEnabled = false;

            EMRANButton.IsEnabled = false;
            EMRANNastaveniaButton.IsEnabled = false;
            EMRANUlozitButton.IsEnabled = false;

            GAPButton.IsEnabled = false;
            GAPNastaveniaButton.IsEnabled = false;
            GapUlozitButton.IsEnabled = false;
        }


        /// <summary>
        /// Loads one model file, then switches to model mode; any exception from opening or parsing
        /// the file is shown in a message box and leaves the mode unchanged.
        /// </summary>
        private void nacitatModelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.CheckFileExists = true;
                fileDialog.Multiselect = false;

                String fileName = "";

                if (fileDialog.ShowDialog() == true)
                    fileName = fileDialog.FileName;
                else
                    return;

                nacitajModel(ref fileName);

                // Setting IsChecked raises Checked only if the radio was not already checked. The
                // explicit call covers the already-checked case, and running the handler twice
                // gives the same button state.
                PouzitModelRadioButton.IsChecked = true;
                PouzitModelRadioButton_Checked(sender,e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Dispatches on the exact first line of the file, e.g. "KMeans" or "GAP", and hands the
        /// open reader to that method's loader, which continues from the second line. An unknown or
        /// missing header loads nothing and raises no error. The reader is closed in finally even
        /// when a loader throws.
        /// </summary>
        private void nacitajModel(ref String fileName)
        {
            StreamReader sr = new StreamReader(fileName);
            try
            {
                String line = sr.ReadLine();

                switch (line)
                {
                    case "KMeans":
                        {
                            nacitajKMeansModel(ref sr);
                            break;
                        }

                    case "FCM":
                        {
                            nacitajFCMModel(ref sr);
                            break;
                        }

                    case "KOHONENMAPA":
                        {
                            nacitajKohonenMapaModel(ref sr);
                            break;
                        }

                    case "RASTUCAMRIEZKA":
                        {
                            nacitajRastMriezkaModel(ref sr);
                            break;
                        }

                    case "NEURONOVEPLYNY":
                        {
                            nacitajNeurPlynModel(ref sr);
                            break;
                        }

                    case "RBF":
                        {
                            nacitajRBFModel(ref sr);
                            break;
                        }
                    case "RANEKF":
                        {
                            nacitajRANEKFModel(ref sr);
                            break;
                        }

                    case "EMRAN":
                        {
                            nacitajEMRANModel(ref sr);
                            break;
                        }

                    case "GAP":
                        {
                            nacitajGAPModel(ref sr);
                            break;
                        }
                }
            }
            finally
            {
                sr.Close();
            }
        }

        #region nacitanie modelov
        /// <summary>
        /// Reads every remaining line as one model row: the line is trimmed and split on single
        /// spaces, and each token that parses as a double is kept, so stray words are skipped and
        /// lines without numbers are dropped. For example, "0.1 0.25 " becomes [0.1, 0.25]. Unlike
        /// in the data file, tabs are not separators here.
        /// </summary>
        private void nacitajKMeansModel(ref StreamReader stream_reader)
        {
            List<List<double>> model = new List<List<double>>();
            String line = stream_reader.ReadLine();
            while (line != null)
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                List<double> tmp_vektor = new List<double>();
                double tmp_hodnota;

                String[] hodnoty = line.Split(' ');

                for (int i = 0; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnota))
                        tmp_vektor.Add(tmp_hodnota);

                if (tmp_vektor.Count > 0)
                    model.Add(tmp_vektor);

                line = stream_reader.ReadLine();
            }

            // Reached whenever reading finishes, so even a file with only the header stores an
            // empty model and sets KmeansNacitanyModel; PouzitModelRadioButton_Checked then
            // enables the KMeans buttons for it.
            if (model != null)
            {
                vstupneHodnoty.KMeansModel = model;
                vstupneHodnoty.KmeansNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same row format and rules as nacitajKMeansModel; the rows are stored as FCMModel and
        /// FCMNacitanyModel is set.
        /// </summary>
        private void nacitajFCMModel(ref StreamReader stream_reader)
        {
            List<List<double>> model = new List<List<double>>();
            String line = stream_reader.ReadLine();
            while (line != null)
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                List<double> tmp_vektor = new List<double>();
                double tmp_hodnota;

                String[] hodnoty = line.Split(' ');

                for (int i = 0; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnota))
                        tmp_vektor.Add(tmp_hodnota);

                if (tmp_vektor.Count > 0)
                    model.Add(tmp_vektor);

                line = stream_reader.ReadLine();
            }

            if (model != null)
            {
                vstupneHodnoty.FCMModel = model;
                vstupneHodnoty.FCMNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same row format and rules as nacitajKMeansModel; the rows are stored as KohonenModel.
        /// </summary>
        private void nacitajKohonenMapaModel(ref StreamReader stream_reader)
        {
            List<List<double>> model = new List<List<double>>();
            String line = stream_reader.ReadLine();
            while (line != null)
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                List<double> tmp_vektor = new List<double>();
                double tmp_hodnota;

                String[] hodnoty = line.Split(' ');

                for (int i = 0; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnota))
                        tmp_vektor.Add(tmp_hodnota);

                if (tmp_vektor.Count > 0)
                    model.Add(tmp_vektor);

                line = stream_reader.ReadLine();
            }

            if (model != null)
            {
                vstupneHodnoty.KohonenModel = model;
                vstupneHodnoty.KohonenNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// The second file line must hold the width and height separated by one space; Int32.Parse
        /// throws on anything else, e.g. "3  4", and a missing line throws on Trim. Either way the
        /// load ends in nacitatModelButton_Click's message box. The rows that follow are read as in
        /// nacitajKMeansModel.
        /// </summary>
        private void nacitajRastMriezkaModel(ref StreamReader stream_reader)
        {
            //sirka a vyska naucenej mriezky
            String[] rozmery = stream_reader.ReadLine().Trim().Split(' ');
            vstupneHodnoty.RastMriezkaModelSirka = Int32.Parse(rozmery[0]);
            vstupneHodnoty.RastMriezkaModelVyska = Int32.Parse(rozmery[1]);

            List<List<double>> model = new List<List<double>>();
            String line = stream_reader.ReadLine();
            while (line != null)
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                List<double> tmp_vektor = new List<double>();
                double tmp_hodnota;

                String[] hodnoty = line.Split(' ');

                for (int i = 0; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnota))
                        tmp_vektor.Add(tmp_hodnota);

                if (tmp_vektor.Count > 0)
                    model.Add(tmp_vektor);

                line = stream_reader.ReadLine();
            }

            if (model != null)
            {
                vstupneHodnoty.RastMriezkaModel = model;
                vstupneHodnoty.RastMriezkaNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same row format and rules as nacitajKMeansModel; the rows are stored as NeurPlynModel.
        /// </summary>
        private void nacitajNeurPlynModel(ref StreamReader stream_reader)
        {
            List<List<double>> model = new List<List<double>>();
            String line = stream_reader.ReadLine();
            while (line != null)
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                List<double> tmp_vektor = new List<double>();
                double tmp_hodnota;

                String[] hodnoty = line.Split(' ');

                for (int i = 0; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnota))
                        tmp_vektor.Add(tmp_hodnota);

                if (tmp_vektor.Count > 0)
                    model.Add(tmp_vektor);

                line = stream_reader.ReadLine();
            }

            if (model != null)
            {
                vstupneHodnoty.NeurPlynModel = model;
                vstupneHodnoty.NeurPlynNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Reads unit lines until a line exactly equal to "VAHY", compared before trimming. Each
        /// unit takes token 0 as sirkaRbfJednotky and the remaining numbers as stred, and stred is
        /// set only when at least one centre value parsed. Every line before the marker adds a
        /// unit, even an empty one. If the marker never appears, ReadLine returns null and trimming
        /// it throws.
        /// </summary>
        private void nacitajRBFModel(ref StreamReader stream_reader)
        {
            List<RBFJednotka> RBFVektor = new List<RBFJednotka>();
            String line = stream_reader.ReadLine();
            while (line != "VAHY")
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                RBFJednotka jednotka = new RBFJednotka();
                List<double> vektor = new List<double>();
                double tmp_hodnoty;
                
                String[] hodnoty = line.Split(' ');

                if (Double.TryParse(hodnoty[0], out tmp_hodnoty))
                    jednotka.sirkaRbfJednotky = tmp_hodnoty;

                for (int i = 1; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                        vektor.Add(tmp_hodnoty);

                if (vektor.Count > 0)
                    jednotka.stred = vektor;

                RBFVektor.Add(jednotka);

                line = stream_reader.ReadLine();
            }

            List<List<double>> vahyVektor = new List<List<double>>();
            if (line == "VAHY")
            {
                // Weight rows after the marker follow the nacitajKMeansModel rules: tokens that do
                // not parse are skipped, and rows without numbers are dropped.
                line = stream_reader.ReadLine();
                while (line != null)
                {
                    line = line.TrimStart();
                    line = line.TrimEnd();

                    List<double> vektor = new List<double>();
                    double tmp_hodnoty;

                    String[] hodnoty = line.Split(' ');

                    for (int i = 0; i < hodnoty.Length; i++)
                        if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                            vektor.Add(tmp_hodnoty);

                    if (vektor.Count > 0)
                        vahyVektor.Add(vektor);

                    line = stream_reader.ReadLine();
                }
            }

            // Only a file with as many unit lines as weight rows is stored. Otherwise the method
            // returns without storing or reporting anything, and any RBF model loaded earlier
            // stays in place.
            if (RBFVektor != null && vahyVektor != null && RBFVektor.Count == vahyVektor.Count)
            {
                vstupneHodnoty.RBFModelRBFJednotky = RBFVektor;
                vstupneHodnoty.RBFModelVahy = vahyVektor;
                vstupneHodnoty.RBFNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }
        
        /// <summary>
        /// Same format and checks as nacitajRBFModel; the result goes into the RANEKF fields and
        /// sets RANEKFNacitanyModel.
        /// </summary>
        private void nacitajRANEKFModel(ref StreamReader stream_reader)
        {
            List<RBFJednotka> RBFVektor = new List<RBFJednotka>();
            String line = stream_reader.ReadLine();
            while (line != "VAHY")
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                RBFJednotka jednotka = new RBFJednotka();
                List<double> vektor = new List<double>();
                double tmp_hodnoty;
                
                String[] hodnoty = line.Split(' ');

                if (Double.TryParse(hodnoty[0], out tmp_hodnoty))
                    jednotka.sirkaRbfJednotky = tmp_hodnoty;

                for (int i = 1; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                        vektor.Add(tmp_hodnoty);

                if (vektor.Count > 0)
                    jednotka.stred = vektor;

                RBFVektor.Add(jednotka);

                line = stream_reader.ReadLine();
            }

            List<List<double>> vahyVektor = new List<List<double>>();
            if (line == "VAHY")
            {
                line = stream_reader.ReadLine();
                while (line != null)
                {
                    line = line.TrimStart();
                    line = line.TrimEnd();

                    List<double> vektor = new List<double>();
                    double tmp_hodnoty;
                    
                    String[] hodnoty = line.Split(' ');

                    for (int i = 0; i < hodnoty.Length; i++)
                        if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                            vektor.Add(tmp_hodnoty);
                    
                    if (vektor.Count > 0)
                        vahyVektor.Add(vektor);

                    line = stream_reader.ReadLine();
                }
            }

            if (RBFVektor != null && vahyVektor != null && RBFVektor.Count == vahyVektor.Count)
            {
                vstupneHodnoty.RANEKFModelRBFJednotky = RBFVektor;
                vstupneHodnoty.RANEKFModelVahy = vahyVektor;
                vstupneHodnoty.RANEKFNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same format and checks as nacitajRBFModel; the result goes into the EMRAN fields.
        /// </summary>
        private void nacitajEMRANModel(ref StreamReader stream_reader)
        {
            List<RBFJednotka> RBFVektor = new List<RBFJednotka>();
            String line = stream_reader.ReadLine();
            while (line != "VAHY")
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                RBFJednotka jednotka = new RBFJednotka();
                List<double> vektor = new List<double>();
                double tmp_hodnoty;
                    
                String[] hodnoty = line.Split(' ');

                if (Double.TryParse(hodnoty[0], out tmp_hodnoty))
                    jednotka.sirkaRbfJednotky = tmp_hodnoty;
 
                for (int i = 1; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                        vektor.Add(tmp_hodnoty);
                    
                if (vektor.Count > 0)
                    jednotka.stred = vektor;
 
                RBFVektor.Add(jednotka);

                line = stream_reader.ReadLine();
            }

            List<List<double>> vahyVektor = new List<List<double>>();
            if (line == "VAHY")
            {
                line = stream_reader.ReadLine();
                while (line != null)
                {
                    line = line.TrimStart();
                    line = line.TrimEnd();

                    List<double> vektor = new List<double>();
                    double tmp_hodnoty;
                    
                    String[] hodnoty = line.Split(' ');
 
                    for (int i = 0; i < hodnoty.Length; i++)
                        if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                            vektor.Add(tmp_hodnoty);

                    if (vektor.Count > 0)
                        vahyVektor.Add(vektor);

                    line = stream_reader.ReadLine();
                }
            }

            if (RBFVektor != null && vahyVektor != null && RBFVektor.Count == vahyVektor.Count)
            {
                vstupneHodnoty.EMRANModelRBFJednotky = RBFVektor;
                vstupneHodnoty.EMRANModelVahy = vahyVektor;
                vstupneHodnoty.EMRANNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same format and checks as nacitajRBFModel; the result goes into the GAP fields.
        /// </summary>
        private void nacitajGAPModel(ref StreamReader stream_reader)
        {
            List<RBFJednotka> RBFVektor = new List<RBFJednotka>();
            String line = stream_reader.ReadLine();
            while (line != "VAHY")
            {
                line = line.TrimStart();
                line = line.TrimEnd();

                RBFJednotka jednotka = new RBFJednotka();
                List<double> vektor = new List<double>();
                double tmp_hodnoty;
                
                String[] hodnoty = line.Split(' ');

                if (Double.TryParse(hodnoty[0], out tmp_hodnoty))
                    jednotka.sirkaRbfJednotky = tmp_hodnoty;

                for (int i = 1; i < hodnoty.Length; i++)
                    if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                        vektor.Add(tmp_hodnoty);

                if (vektor.Count > 0)
                    jednotka.stred = vektor;
 
                RBFVektor.Add(jednotka);

                line = stream_reader.ReadLine();
            }

            List<List<double>> vahyVektor = new List<List<double>>();
            if (line == "VAHY")
            {
                line = stream_reader.ReadLine();
                while (line != null)
                {
                    line = line.TrimStart();
                    line = line.TrimEnd();

                    List<double> vektor = new List<double>();
                    double tmp_hodnoty;
                    
                    String[] hodnoty = line.Split(' ');
 
                    for (int i = 0; i < hodnoty.Length; i++)
                        if (Double.TryParse(hodnoty[i], out tmp_hodnoty))
                            vektor.Add(tmp_hodnoty);

                    if (vektor.Count > 0)
                        vahyVektor.Add(vektor);

                    line = stream_reader.ReadLine();
                }
            }

            if (RBFVektor != null && vahyVektor != null && RBFVektor.Count == vahyVektor.Count)
            {
                vstupneHodnoty.GAPModelRBFJednotky = RBFVektor;
                vstupneHodnoty.GAPModelVahy = vahyVektor;
                vstupneHodnoty.GAPNacitanyModel = true;
                UcitModelRadioButton.IsEnabled = true;
                PouzitModelRadioButton.IsEnabled = true;
            }
        }

        #endregion

        private void DemoButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the Demo window modelessly; this handler passes it no data.
            Demo demo = new Demo();
            demo.Show();
        }
    }
}
