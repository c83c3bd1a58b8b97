/*
 * Runs fuzzy c-means clustering on the scaled input vectors and shows or stores the result. ucenie
 * starts from a random membership matrix and alternates between computing centroids and
 * recomputing memberships until no membership rises by more than the stop threshold. The matrix U,
 * the centroid list and the cluster lists are fields shared between these steps, so the plot, the
 * text output and vratMaxPrvkyStlpcochClenskejMatice read whatever the last ucenie or
 * pouziFCMModel call left there. The final centroids are saved into vstupneHodnoty, and
 * pouziFCMModel later reuses them for a single membership pass with no iteration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Klastrovanie_WPF
{
    partial class FCM
    {
        int pocetKlastrov;
        /// <summary>
        /// Starts at 0.1, but the constructor always overwrites it with the value it is given.
        /// </summary>
        private double ukoncKrit = 0.1;
        /// <summary>
        /// Written by urcCentroidy on every iteration and by pouziFCMModel; holds centroids in
        /// scaled coordinates, which zobrazGraf converts back before plotting.
        /// </summary>
        private List<List<double>> centroidy;
        private List<List<int>> klastre;
        List<List<double>> vstup;
        List<List<double>> vstupTrans;
        List<minMax> minMaxHodnoty;
        int dim;
        double m;
        /// <summary>
        /// Membership matrix with one row per vector and one column per cluster; each row sums to
        /// 1, apart from the rows handled by the zero-distance case.
        /// </summary>
        double[,] U;

        public FCM(List<List<double>> vst, List<List<double>> vstTrans, List<minMax> mnMxHodnoty, double fuzzyPar, double ukonKriterium)
        {
            this.vstup = vst;
            this.vstupTrans = vstTrans;
            this.minMaxHodnoty = mnMxHodnoty;
            // The dimension is taken from the first scaled vector, so an empty vstTrans throws
            // here.
            this.dim = vstupTrans[0].Count;
            this.m = fuzzyPar;
            this.ukoncKrit = ukonKriterium;
        }

        public double ucenie(int pocKlastrov, bool zobrazVysledok)
        {
            this.pocetKlastrov = pocKlastrov;

            // A request for more clusters than there are vectors is reduced to one cluster per
            // vector.
            if (vstupTrans.Count < pocetKlastrov) pocetKlastrov = vstupTrans.Count;
            U = generujMaticuU(vstupTrans.Count, pocetKlastrov);

            List<List<double>> new_centroidy = urcCentroidy(vstupTrans, U);

            double[,] new_U = aktualizujClenskuMaticu(vstupTrans, new_centroidy);

            double max_zmena = maxRozdielClenskeMatice(U, new_U);

            // Only increases in membership are measured, so the loop ends once no entry grows by
            // more than ukoncKrit.
            while (max_zmena > ukoncKrit)
            {
                U = new_U;

                new_centroidy = urcCentroidy(vstupTrans, U);

                new_U = aktualizujClenskuMaticu(vstupTrans, new_centroidy);

                max_zmena = maxRozdielClenskeMatice(U, new_U);
            }
            U = new_U; // konecna clenska matica pre vratMaxPrvkyStlpcochClenskejMatice

            klastre = rozdelVektoryDoKlastrov(new_U);
            // Scores the final memberships; this score is what ucenie returns.
            double wb = chybovaFunkcia(new_U);

            ulozModel(ref new_centroidy);

            if (zobrazVysledok)
            {
                // Only two-dimensional data is plotted; the text listing does not depend on the
                // dimension.
                if (this.dim == 2)
                {
                    VysledokForm f = new VysledokForm();
                    f.Title = "FCM";
                    zobrazGraf(f, 0);
                }

                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText f2 = new VysledokText();
                    f2.Title = "FCM - textový výpis";
                    string vypis = " ";

                    for (int i = 0; i < klastre.Count; i++)
                    {
                        vypis += (i + 1).ToString() + ". klaster\n";
                        for (int j = 0; j < klastre[i].Count; j++)
                            vypis += vstupneHodnoty.nazvyVstupVektory[klastre[i][j]] + ", ";
                        vypis += "\n\n";
                    }

                    f2.vysledokTextBox.TextWrapping = TextWrapping.Wrap;
                    f2.vysledokTextBox.Text = vypis;
                    f2.Show();
                }
            }
            return wb;
        }

        /// <summary>
        /// Fills each row with random values and divides them by the row sum so each vector's
        /// memberships add up to 1; for example 0.2 and 0.6 become 0.25 and 0.75.
        /// </summary>
        private double[,] generujMaticuU(int pocetVektorov, int pocetKlastrov)
        {
            Random rnd = new Random();
            double[,] U = new double[pocetVektorov, pocetKlastrov];

            for (int i = 0; i < pocetVektorov; i++)
            {
                double sucet = 0;
                for (int j = 0; j < pocetKlastrov; j++)
                {
                    U[i, j] = rnd.NextDouble();
                    sucet += U[i, j];
                }
                for (int j = 0; j < pocetKlastrov; j++)
                {
                    U[i, j] /= sucet;
                }
            }

            return U;
        }

        /// <summary>
        /// Each centroid coordinate is a weighted mean of that coordinate over all vectors, with
        /// weight U^m, so a larger m lets weakly assigned vectors pull less.
        /// </summary>
        private List<List<double>> urcCentroidy(List<List<double>> vstup, double[,] U)
        {
            centroidy = new List<List<double>>();
            for (int i = 0; i < pocetKlastrov; i++)
            {
                List<double> cntr = new List<double>();
                for (int j = 0; j < vstup[0].Count; j++)
                {
                    double citatel = 0;
                    double menovatel = 0;
                    for (int k = 0; k < vstup.Count; k++)
                    {
                        citatel += Math.Pow(U[k, i], m) * vstup[k][j];
                        menovatel += Math.Pow(U[k, i], m);
                    }
                    cntr.Add(citatel / menovatel);
                }
                centroidy.Add(cntr);
            }
            return centroidy;
        }

        /// <summary>
        /// Membership of vector k in cluster i is (1/d_i)^(1/(m-1)) divided by the sum of the same
        /// term over all clusters, where d is squared distance. For example, with m = 2 and squared
        /// distances 1 and 4 the terms are 1 and 0.25, giving memberships 0.8 and 0.2.
        /// </summary>
        private double[,] aktualizujClenskuMaticu(List<List<double>> vstup, List<List<double>> centroidy)
        {
            double[,] new_U = new double[vstup.Count, pocetKlastrov];
            double citatel = 0;
            for (int k = 0; k < vstup.Count; k++)
            {
                for (int i = 0; i < centroidy.Count; i++)
                {
                    citatel = Math.Pow((1 / vzdialenostVektorov(vstup[k], centroidy[i])), (1 / (m - 1)));
                    double menovatel = 0;
                    for (int j = 0; j < centroidy.Count; j++)
                        menovatel += Math.Pow((1 / vzdialenostVektorov(vstup[k], centroidy[j])), (1 / (m - 1)));

                    // A vector lying exactly on a centroid has distance 0, so the term becomes
                    // infinite. The whole row is then overwritten: 0.99 for that cluster and
                    // 0.01/c for each of the others, which gives 0.0025 each when c = 4. Clusters
                    // not yet visited in the row are skipped.
                    if (Double.IsInfinity(citatel))
                    {
                        for (int x = 0; x < centroidy.Count; x++)
                            new_U[k, x] = 0.01 / centroidy.Count;
                        new_U[k, i] = 0.99;
                        break;
                    }

                    new_U[k, i] = citatel / menovatel;
                }
            }


            return new_U;
        }

        private double maxRozdielClenskeMatice(double[,] U, double[,] new_U)
        {
            double max_diff = 0;
            for (int i = 0; i < vstup.Count; i++)
            {
                for (int j = 0; j < pocetKlastrov; j++)
                    if (new_U[i, j] - U[i, j] > max_diff) max_diff = new_U[i, j] - U[i, j];
            }
            return max_diff;
        }

        /// <summary>
        /// Each vector goes to the cluster with its highest membership, and ties go to the lower
        /// index because the comparison is strict. Empty clusters are then removed, so cluster
        /// positions can shift and no longer match centroid positions. The number of rows is read
        /// from vstup, so new_U is expected to have that many rows.
        /// </summary>
        private List<List<int>> rozdelVektoryDoKlastrov(double[,] new_U)
        {
            klastre = new List<List<int>>();
            for (int i = 0; i < pocetKlastrov; i++)
                klastre.Add(new List<int>());

            for (int i = 0; i < vstup.Count; i++)
            {
                double maxPriradenie = 0;
                int index_klastra_max = 0;

                for (int j = 0; j < pocetKlastrov; j++)
                {
                    if (new_U[i, j] > maxPriradenie)
                    {
                        maxPriradenie = new_U[i, j];
                        index_klastra_max = j;
                    }
                }
                klastre[index_klastra_max].Add(i);
            }

            int poc_kl = pocetKlastrov;
            //prazdne klastre odstranujem
            for (int j = 0; j < poc_kl; j++)
            {
                if (klastre[j].Count == 0)
                {
                    klastre.RemoveAt(j);
                    // Stepping back one place re-checks the list that slid into the removed slot.
                    j--;
                    poc_kl--;
                }
            }
            return klastre;
        }

        /// <summary>
        /// Returns the squared Euclidean distance without a square root, which fits the exponent
        /// 1/(m-1) used for memberships. Vectors of different lengths give -1.
        /// </summary>
        private double vzdialenostVektorov(List<double> x, List<double> y)
        {
            if (x.Count != y.Count)
                return -1;
            else
            {
                double sucet = 0;
                for (int i = 0; i < x.Count; i++)
                    sucet += (x[i] - y[i]) * (x[i] - y[i]);
                return sucet;
            }
        }

        /// <summary>
        /// Reverses min-max scaling for each coordinate: value*(max-min)+min, so 0.5 with min 2 and
        /// max 10 gives 6. A constant feature (max equal to min) is multiplied by max instead. With
        /// no stored ranges, the input list itself is returned.
        /// </summary>
        public List<double> retransformacia(List<double> vektor)
        {
            List<double> retransVektor = new List<double>();

            for (int i = 0; i < vektor.Count; i++)
            {
                if (minMaxHodnoty.Count != 0)
                {
                    if (minMaxHodnoty[i].max == minMaxHodnoty[i].min)
                        retransVektor.Add(vektor[i] * minMaxHodnoty[i].max);
                    else
                        retransVektor.Add(vektor[i] * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                }
                else
                    return vektor;
            }
            return retransVektor;
        }

        // klastre v povodnych suradniciach, kazdy vlastnou farbou, a ich centroidy
        private void zobrazGraf(VysledokForm f, int typGrafu)
        {
            // Cluster points are drawn from the unscaled input, which is why the centroids are
            // converted back to that scale before they are added as black points of size 10.
            vykreslenieGrafu.pridajKlastre(f.plotter, klastre, vstup);
            vykreslenieGrafu.pridajBody(f.plotter, centroidy.Select(c => retransformacia(c)), System.Windows.Media.Colors.Black, 10);
            f.Show();
        }

        /// <summary>
        /// s is the mean over vectors of their summed squared memberships, which reduces to
        /// (c*s-1)/(c-1). With two clusters and all memberships 0.5 it gives 0; with crisp
        /// memberships it gives 1. With a single cluster the denominator is zero.
        /// </summary>
        public double chybovaFunkcia(double[,] U)
        {
            double s = 0;
            for (int i = 0; i < vstup.Count; i++)
            {
                for (int j = 0; j < pocetKlastrov; j++)
                    s += Math.Pow(U[i, j], 2); 
            }

            s /= vstup.Count;
            double Wb = 1 - (pocetKlastrov - pocetKlastrov * s) / (pocetKlastrov - 1);
            return Wb;
        }

        /// <summary>
        /// Returns each vector's strongest membership from the U left by the last ucenie or
        /// pouziFCMModel call; calling it earlier finds U null.
        /// </summary>
        public List<double> vratMaxPrvkyStlpcochClenskejMatice()
        {
            List<double> closests = new List<double>();

            for (int i = 0; i < vstupTrans.Count; i++)
            {
                double max = Double.MinValue;
                for (int j = 0; j < pocetKlastrov; j++)
                {
                    if (U[i, j] > max)
                        max = U[i, j];
                }
                closests.Add(max);
            }
            return closests;
        }

        /// <summary>
        /// Saving the model sets both flags, marking that an FCM model is available for
        /// pouziFCMModel.
        /// </summary>
        private void ulozModel(ref List<List<double>> centroidy)
        {
            if (centroidy != null)
            {
                vstupneHodnoty.FCMModel = centroidy;
                vstupneHodnoty.FCMNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }

        /// <summary>
        /// Applies the stored centroids to the stored scaled data in one membership update, with no
        /// iteration and no score. The number of clusters comes from the model.
        /// </summary>
        public void pouziFCMModel(bool zobrazVysledok)
        {
            pocetKlastrov = vstupneHodnoty.FCMModel.Count;
            U = aktualizujClenskuMaticu(vstupneHodnoty.vstupDataTransform, vstupneHodnoty.FCMModel);
            klastre = rozdelVektoryDoKlastrov(U);
            // Setting this field lets zobrazGraf plot the loaded centroids.
            centroidy = vstupneHodnoty.FCMModel;

            if (zobrazVysledok)
            {
                if (this.dim == 2)
                {
                    VysledokForm f = new VysledokForm();
                    f.Title = "FCM";
                    zobrazGraf(f, 0);
                }

                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText f2 = new VysledokText();
                    f2.Title = "FCM - textový výpis";
                    string vypis = " ";

                    for (int i = 0; i < klastre.Count; i++)
                    {
                        vypis += (i + 1).ToString() + ". klaster\n";
                        for (int j = 0; j < klastre[i].Count; j++)
                            vypis += vstupneHodnoty.nazvyVstupVektory[klastre[i][j]] + ", ";
                        vypis += "\n\n";
                    }

                    f2.vysledokTextBox.TextWrapping = TextWrapping.Wrap;
                    f2.vysledokTextBox.Text = vypis;
                    f2.Show();
                }
            }
        }
    }
}
