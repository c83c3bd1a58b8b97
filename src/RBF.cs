/*
 * Trains and applies a radial basis function network that sorts input vectors into clusters given
 * by their desired outputs. Training in ucenie places the unit centres with k-means or a Kohonen
 * map and sets each unit's width from its nearest neighbour. It then starts the output weights at
 * random, computes the Gaussian hidden-layer activations once and adapts only the output weights
 * by a delta rule with momentum, finally storing units and weights in vstupneHodnoty.
 * spracujVektory runs the forward pass, assigns each result to the nearest distinct desired output
 * and can show a plot and a text listing. pouziRBFModel reuses a stored model instead, so ucenie
 * or a stored model must come before spracujVektory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Klastrovanie_WPF
{
    partial class RBF
    {
        /// <summary>
        /// Inputs in original units, min-max scaled inputs and the per-dimension minimum and
        /// maximum used to map scaled vectors back; the network itself evaluates the scaled rows.
        /// </summary>
        private List<List<double>> vstupPovodny;
        private List<List<double>> vstupTrans;
        private List<minMax> minMaxHodnotyVstup;
        /// <summary>
        /// Desired outputs, one row per training input in the same order; dimVystup is the length
        /// of the first row and fixes the number of output neurons.
        /// </summary>
        private List<List<double>> vystupPozadovanyTrans;
        private int dimVystup;

        private List<RBFJednotka> RbfJednotky;
        /// <summary>
        /// vystupySkrytaVrstva[i][j] is the activation of unit j for training row i.
        /// </summary>
        private List<List<double>> vystupySkrytaVrstva;
        /// <summary>
        /// vahy[j][k] is the weight from unit j to output k, so there is one row per unit and each
        /// row has dimVystup entries.
        /// </summary>
        private List<List<double>> vahy;
        private double parUc;

        /// <summary>
        /// Outputs of the last spracujVektory call; klastre[c] lists the indices of input vectors
        /// assigned to the c-th distinct desired output.
        /// </summary>
        private List<List<double>> vysledkySiete;
        private List<List<double>> vystupyPozadovaneBezDuplicit;      
        private List<List<int>> klastre;

        public RBF(List<List<double>> vstup, List<List<double>> vstupTransformovany, List<minMax> minMaxHodnotyVstupov, List<List<double>> vystupTransformovany)
        {
            vstupPovodny = vstup;
            vstupTrans = vstupTransformovany;
            minMaxHodnotyVstup = minMaxHodnotyVstupov;
            vystupPozadovanyTrans = vystupTransformovany;
            // The lists are kept by reference, and the first desired output row must exist because
            // both the output dimension and the distinct-output list are read from it here.
            dimVystup = vystupPozadovanyTrans[0].Count;
            vystupyPozadovaneBezDuplicit = urcPozadovaneVystupyBezDuplicit();
        }

        /// <summary>
        /// Funkcia na ucenie RBF siete
        /// </summary>
        public void ucenie()
        {
            // Units are rebuilt on each call, centres first, because nastavSirkuRbfJednotkam
            // derives the widths from distances between those centres.
            RbfJednotky = new List<RBFJednotka>();
            vytvorStredyRbfJednotiek();
            nastavSirkuRbfJednotkam();

            vahy = new List<List<double>>(); //vahy pre vystupnu vrstvu
            
            
            // 2 * NextDouble() - 1 maps [0, 1) onto [-1, 1).
            Random rn = new Random();
            for (int i = 0; i < RbfJednotky.Count; i++)
            {
                List<double> tmp = new List<double>();
                for (int j = 0; j < dimVystup; j++)
                    tmp.Add(2.0 * rn.NextDouble() - 1); //random nastavene vahy vystupnej vrstvy
                vahy.Add(tmp);
            }

            // Hidden activations depend only on the fixed centres and widths, so they are computed
            // once and reused in every epoch of adaptaciaVah.
            urcVystupySkrytejVrstvy();
            adaptaciaVah();

            // Units and weights are handed over by reference, so later changes to these lists are
            // visible through vstupneHodnoty.
            ulozRBFModel(ref RbfJednotky, ref vahy);
        }


        /// <summary>
        /// Funkcia vytvori stredy rbf jednotiek v pripade, ze sa nenacitava model
        /// </summary>
        private void vytvorStredyRbfJednotiek()
        {
            List<List<double>> stredyJednotiek;

            // Centres are either k-means centroids or Kohonen map neuron weights; in both cases
            // the width stays 0 until nastavSirkuRbfJednotkam runs.
            if (vstupneHodnoty.RBFKmeansRBFjednotky)
            {
                Kmeans KM = new Kmeans(vstupPovodny, vstupTrans, minMaxHodnotyVstup);
                KM.ucenie(vstupneHodnoty.RBFPocetRBFJednotiek, false, false);
                KM.vratZoznamCentroidy(out stredyJednotiek);

                foreach (List<double> stred in stredyJednotiek)
                {
                    RBFJednotka RBFjednotka = new RBFJednotka(stred, 0);
                    RbfJednotky.Add(RBFjednotka);
                }
            }
            else
            {
                // Chooses a grid of riadky rows by stlpce columns whose product is exactly
                // RBFPocetRBFJednotiek and whose sides differ least, testing divisors j up to half
                // the count. For 12 units j=1 gives 11, not below the starting 11; j=2 gives 4;
                // j=3 gives 1, so the grid is 3 by 4. A prime count such as 7 stays at 1 by 7, and
                // 1 unit gives 1 by 1 because the loop does not run.
                int riadky = 1;
                int najmensieDelta = vstupneHodnoty.RBFPocetRBFJednotiek - 1;
                for (int j = 1; j <= vstupneHodnoty.RBFPocetRBFJednotiek / 2; j++)
                {
                    int c = vstupneHodnoty.RBFPocetRBFJednotiek % j;
                    if (c == 0)
                    {
                        if (najmensieDelta > Math.Max(vstupneHodnoty.RBFPocetRBFJednotiek / j, j) - Math.Min(vstupneHodnoty.RBFPocetRBFJednotiek / j, j))
                        {
                            najmensieDelta = vstupneHodnoty.RBFPocetRBFJednotiek / j - j;
                            riadky = j;
                        }

                    }


                }
                int stlpce = vstupneHodnoty.RBFPocetRBFJednotiek / riadky;
                // This branch trains on the data lists held in vstupneHodnoty, not on the lists
                // given to this object's constructor.
                KohonenMap KM = new KohonenMap(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, riadky, stlpce, vstupneHodnoty.RBFPocetIteraciiKohonMapa);
                KM.uciaciProces(false);
                KM.vratZoznamNeuronyMriezka(out stredyJednotiek);

                foreach (List<double> stred in stredyJednotiek)
                {
                    RBFJednotka RBFjednotka = new RBFJednotka(stred, 0);
                    RbfJednotky.Add(RBFjednotka);
                }
            }

        }


        /// <summary>
        /// Funkcia nastavi sirku rbf jednotkam
        /// </summary>
        private void nastavSirkuRbfJednotkam()
        {
            double sirka;
            double vzd = 0.0;

            // Each width is half the Euclidean distance to the nearest other centre;
            // vzdialenostVektorov returns the squared distance, hence the square root. With
            // centres (0,0), (0.6,0.8) and (3,4) the first unit's smallest squared distance is
            // 1.0, so its width is 0.5. With a single unit no neighbour is found and the width
            // comes from double.MaxValue.
            for (int i = 0; i < RbfJednotky.Count; i++)
            {
                sirka = double.MaxValue;
                for (int j = 0; j < RbfJednotky.Count; j++)
                {
                    if (i == j)
                        continue;

                    vzd = vzdialenostVektorov(RbfJednotky[i].stred, RbfJednotky[j].stred);
                    if (vzd < sirka)
                        sirka = vzd;
                }
                RBFJednotka RBFjednotka = new RBFJednotka(RbfJednotky[i].stred, Math.Sqrt(sirka) / 2);
                RbfJednotky[i] = RBFjednotka;
            }
        }


        /// <summary>
        /// Funkcia urci vystupy skrytej vrstvy
        /// </summary>
        private void urcVystupySkrytejVrstvy()
        {
            vystupySkrytaVrstva = new List<List<double>>();
            for (int i = 0; i < vstupTrans.Count; i++)
            {
                List<double> vystup = new List<double>();
                for (int j = 0; j < RbfJednotky.Count; j++)
                {
                    vystup.Add(spocitajRbfFunkciu(vstupTrans[i], ref j));
                }
                vystupySkrytaVrstva.Add(vystup);
            }
        }

        /// <summary>
        /// Funkcia spocita RBF funkciu
        /// </summary>
        private double spocitajRbfFunkciu(List<double> vektor, ref int index)
        {
            // Gaussian exp(-d / (2 * sigma^2)) where d is already the squared distance to the
            // centre; with d = 0.5 and width 0.5 the divisor is 0.5 and the result is exp(-1),
            // about 0.37. A vector on the centre gives 1, and the value falls towards 0 with
            // distance. The index passed by ref is only read.
            double vystup = 0.0;
            double delenec = vzdialenostVektorov(vektor, RbfJednotky[index].stred);
            double delitel = 2 * Math.Pow(RbfJednotky[index].sirkaRbfJednotky, 2);
            double vyraz = delenec / delitel;

            vystup = Math.Exp(-1.0 * vyraz);
            return vystup;
        }

        /// <summary>
        /// Funkcia urci vzdialenost medzi vektormi x a y
        /// </summary>
        private double vzdialenostVektorov(List<double> x, List<double> y)
        {
            // Squared Euclidean distance with no square root; y must have at least as many items
            // as x.
            double vzd = 0.0;
            for (int i = 0; i < x.Count; i++)
            {
                vzd += (x[i] - y[i]) * (x[i] - y[i]);
            }
            return vzd;
        }

        /// <summary>
        /// Funkcia adaptuje vahy vystupnej vrstvy
        /// </summary>
        private void adaptaciaVah()
        {
            List<double> vysledok;
            List<List<double>> tmpVahy;
            // Each epoch refills these pools with every hidden-activation row and its desired
            // output, then draws pairs at random without replacement, so every training row is
            // used exactly once per epoch in a new order.
            List<List<double>> kopiaSkrytaVrt = new List<List<double>>();
            List<List<double>> kopiaVystupPoz = new List<List<double>>();

            Random rn = new Random();

            // poslVahy holds the weights as they were before the previous update; at the first
            // step it equals the current weights, so the momentum term starts at zero.
            List<List<double>> poslVahy = kopiaVah(vahy);

            for (int skusanie = 0; skusanie < vstupneHodnoty.RBFPocetIteraciiSpatneSireni; skusanie++)
            {
                for (int i = 0; i < vystupySkrytaVrstva.Count; i++)
                {
                    kopiaSkrytaVrt.Add(vystupySkrytaVrstva[i]);
                    kopiaVystupPoz.Add(vystupPozadovanyTrans[i]);
                }

                // Learning rate falls linearly towards zero: with RBFParUcenia 0.1 and 100 epochs,
                // epoch 0 uses 0.1, epoch 50 uses 0.05 and epoch 99 uses 0.001.
                parUc = vstupneHodnoty.RBFParUcenia * (1 - ((double)skusanie / vstupneHodnoty.RBFPocetIteraciiSpatneSireni));
                while (kopiaSkrytaVrt.Count != 0)
                {
                    // Linear output for the drawn row: output i is the sum over units j of
                    // vahy[j][i] times that unit's activation.
                    int n = rn.Next(kopiaSkrytaVrt.Count);
                    vysledok = new List<double>();
                    for (int i = 0; i < dimVystup; i++)
                    {
                        double sucet = 0.0;
                        for (int j = 0; j < RbfJednotky.Count; j++)
                        {
                            sucet += vahy[j][i] * kopiaSkrytaVrt[n][j];
                        }
                        vysledok.Add(sucet);
                    }


                    // Snapshot taken before the in-place update, so tmpVahy - poslVahy is the
                    // change made by the previous step; each weight moves by rate times output
                    // error times its unit's activation, plus RBFParMoment times that previous
                    // change.
                    tmpVahy = kopiaVah(vahy);
                    for (int i = 0; i < dimVystup; i++)
                    {
                        for (int j = 0; j < RbfJednotky.Count; j++)
                        {
                            vahy[j][i] = tmpVahy[j][i] + parUc * (kopiaVystupPoz[n][i] - vysledok[i]) * kopiaSkrytaVrt[n][j] + vstupneHodnoty.RBFParMoment * (tmpVahy[j][i] - poslVahy[j][i]);
                        }
                    }
                    // The pre-update snapshot becomes the previous weights for the next step's
                    // momentum.
                    poslVahy = kopiaVah(tmpVahy);
                    kopiaSkrytaVrt.RemoveAt(n);
                    kopiaVystupPoz.RemoveAt(n);
                }
            }
        }

        /// <summary>
        /// Funkcia vykona kopiu vahy pre vystupnu vrstvu siete
        /// </summary>
        private List<List<double>> kopiaVah(List<List<double>> vahy)
        {
            // Deep copy with new inner lists, so later writes to vahy do not alter the copy, which
            // the momentum term relies on.
            List<List<double>> kopia = new List<List<double>>();

            for (int i = 0; i < vahy.Count; i++)
            {
                List<double> a = new List<double>();
                for (int j = 0; j < vahy[i].Count; j++)
                {
                    a.Add(vahy[i][j]);
                }
                kopia.Add(a);
            }
            return kopia;
        }


        /// <summary>
        /// Funkcia spracuje vysledky siete do klastrov
        /// </summary>
        private void spracujVysledkyDoKlastrov(List<List<double>> vysledky)
        {
            // One cluster per distinct desired output, in the order those outputs first appear;
            // each result goes to the desired output at the smallest squared distance, the first
            // one winning a tie. The constructor always puts at least one entry in that list, so
            // indexNaj is a valid cluster.
            klastre = new List<List<int>>();
            for (int i = 0; i < vystupyPozadovaneBezDuplicit.Count; i++)
            {
                klastre.Add(new List<int>());
            }

            for (int i = 0; i < vysledky.Count; i++)
            {
                double vzdialenostMin = Double.MaxValue;
                int indexNaj = 0;

                for (int j = 0; j < vystupyPozadovaneBezDuplicit.Count; j++)
                {
                    double vzdialenostAkt = vzdialenostVektorov(vysledky[i], vystupyPozadovaneBezDuplicit[j]);
                    if (vzdialenostAkt < vzdialenostMin)
                    {
                        vzdialenostMin = vzdialenostAkt;
                        indexNaj = j;
                    }
                }

                klastre[indexNaj].Add(i);
            }
        }


        /// <summary>
        /// Funkcia retransformuje vektor z predspracovaneho priestoru
        /// </summary>
        private List<double> retransformacia(List<double> vektor, List<minMax> minMaxHodnoty)
        {
            // Undoes min-max scaling as value * (max - min) + min, so 0.5 with range 2..6 gives 4.
            // A constant dimension, which scaling maps to 1, is restored by multiplying by max. An
            // empty range list returns the given vector itself.
            List<double> vektDecode = new List<double>();
            for (int i = 0; i < vektor.Count; i++)
            {
                if (minMaxHodnoty.Count != 0)
                {
                    if (minMaxHodnoty[i].max == minMaxHodnoty[i].min)
                        vektDecode.Add(vektor[i] * minMaxHodnoty[i].max);
                    else
                        vektDecode.Add(vektor[i] * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                }
                else
                    return vektor;
            }
            return vektDecode;
        }

        /// <summary>
        /// Graf: vektory po klastroch v povodnych suradniciach a stredy RBF jednotiek
        /// </summary>
        private void zobrazGraf(VysledokForm vysledokForm, List<List<double>> vstupneVektory)
        {
            // Input vectors and unit centres are both mapped back to original units before
            // plotting; centres are drawn as black points of size 10.
            vykreslenieGrafu.pridajKlastre(vysledokForm.plotter, klastre, vstupneVektory.Select(v => retransformacia(v, minMaxHodnotyVstup)).ToList());
            vykreslenieGrafu.pridajBody(vysledokForm.plotter, RbfJednotky.Select(r => retransformacia(r.stred, minMaxHodnotyVstup)), System.Windows.Media.Colors.Black, 10);
            vysledokForm.Show();
        }


        /// <summary>
        /// Funkcia urci pozadovane vystupy z vektoru, ktoremu sme nastavili hodnoty na 0 alebo 1 pre klasifikaciu
        /// </summary>
        private List<List<double>> urcPozadovaneVystupyBezDuplicit()
        {
            // Keeps each desired output row once, in order of first appearance; rows count as
            // equal only when their squared distance is exactly 0, and pridaj becomes true on such
            // a match so the row is skipped. Rows (1,0), (0,1), (1,0) yield (1,0), (0,1).
            List<List<double>> vystupy = new List<List<double>>();
            vystupy.Add(vystupPozadovanyTrans[0]);

            for (int i = 1; i < vystupPozadovanyTrans.Count; i++)
            {
                bool pridaj = false;
                for (int j = 0; j < vystupy.Count; j++)
                {
                    if (vzdialenostVektorov(vystupPozadovanyTrans[i], vystupy[j]) == 0)
                    {
                        pridaj = true;
                        break;
                    }
                }
                if (!pridaj)
                    vystupy.Add(vystupPozadovanyTrans[i]);
            }
            return vystupy;
        }


        /// <summary>
        /// Funkcia ulozi RBF model
        /// </summary>
        private void ulozRBFModel(ref List<RBFJednotka> RbfJednotky, ref List<List<double>> vahy)
        {
            // Sets both model-loaded flags together with the stored units and weights, and only
            // when units exist.
            if(RbfJednotky != null)
            {
                vstupneHodnoty.RBFModelRBFJednotky = RbfJednotky;
                vstupneHodnoty.RBFModelVahy = vahy;
                vstupneHodnoty.RBFNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }


        /// <summary>
        /// Funkcia pouzije nacitany RBF model
        /// </summary>
        public void pouziRBFModel(bool zobrazVysledok)
        {
            // Each weight row has one entry per output, so the first row's length must equal this
            // object's output dimension before the stored model is used; the number of units is
            // not compared with the input data. The message says the required output count differs
            // from the loaded model's.
            if(vstupneHodnoty.RBFModelVahy[0].Count == dimVystup)
            {
                RbfJednotky = vstupneHodnoty.RBFModelRBFJednotky;
                vahy = vstupneHodnoty.RBFModelVahy;                
                spracujVektory(vstupneHodnoty.vstupDataTransform, zobrazVysledok);
            }
            else
            {
                System.Windows.MessageBox.Show("Počet požadovaných výstupov je rôzny od počtu výstupov v načítanom RBF modeli", "Chyba");
            }
        }


        /// <summary>
        /// Funkcia spracuje vstupne vektory
        /// </summary>
        public void spracujVektory(List<List<double>> vstupneVektory, bool zobrazVysledok = true)
        {
            // Forward pass for each vector: Gaussian activations of all units, then each output j
            // is the sum of vahy[k][j] times the activation of unit k.
            vysledkySiete = new List<List<double>>();
            List<double> vysledok, vysledokDecode;

            for (int i = 0; i < vstupneVektory.Count; i++)
            {
                vysledok = new List<double>();

                for (int j = 0; j < RbfJednotky.Count; j++)
                {
                    vysledok.Add(spocitajRbfFunkciu(vstupneVektory[i], ref j));
                }
                vysledokDecode = new List<double>();

                for (int j = 0; j < dimVystup; j++)
                {
                    double sucet = 0.0;
                    for (int k = 0; k < RbfJednotky.Count; k++)
                    {
                        sucet += vahy[k][j] * vysledok[k];
                    }
                    vysledokDecode.Add(sucet);
                }

                vysledkySiete.Add(vysledokDecode);
            }

            //Spracovanie výsledkov
            spracujVysledkyDoKlastrov(vysledkySiete);

            // The plot is drawn only for two-dimensional training input, judged from vstupTrans
            // and not from vstupneVektory.
            if (zobrazVysledok && vstupTrans[0].Count == 2)
            {
                VysledokForm vysledokForm = new VysledokForm();
                vysledokForm.Title = "RBF";

                zobrazGraf(vysledokForm, vstupneVektory);
            }

            if (zobrazVysledok && vstupneHodnoty.TextVypisVysledkovCheckbox)
            {
                VysledokText vysledokTextVypis = new VysledokText();
                vysledokTextVypis.Title = "RBF - textový výpis";

                // Lists the names of the vectors in each cluster, numbered from 1; klastre holds
                // positions in the processed vectors, and those positions index nazvyVstupVektory.
                string textVypis = " ";
                for (int i = 0; i < klastre.Count; i++)
                {
                    textVypis += (i + 1).ToString() + ". klaster\n";
                    for (int j = 0; j < klastre[i].Count; j++)
                    {
                        textVypis += vstupneHodnoty.nazvyVstupVektory[klastre[i][j]] + ", ";
                    }
                    textVypis += "\n\n";
                }

                vysledokTextVypis.vysledokTextBox.Text = textVypis;
                vysledokTextVypis.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                vysledokTextVypis.Show();
            }
        }


    }
}
