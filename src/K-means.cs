/*
 * Clusters the transformed input vectors with k-means and then shows or stores the result. ucenie
 * picks distinct random input vectors as starting centroids, then alternates vytvorKlastre (put
 * each vector with its nearest centroid) and urcNoveCentroidy (average each cluster) until two
 * successive centroid sets are exactly equal, and returns the summed squared distance from
 * chybovaFunkcia. The fields centroidy and klastre hold the latest result, and the error function,
 * the plot, the text listing and the two vrat methods all read them. pouziKMeansModel skips
 * training and assigns vectors to centroids that ulozModel saved earlier in vstupneHodnoty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Klastrovanie_WPF
{
    internal partial class Kmeans
    {
        private int pocetKlastrov;
        private List<List<double>> centroidy;
        private List<List<double>> new_centroidy;
        private List<List<int>> klastre;
        /// <summary>
        /// Distances are measured only on vstupTrans, while vstup supplies the points for the plot;
        /// both are indexed by the same vector indices that klastre holds.
        /// </summary>
        private List<List<double>> vstup;
        private List<List<double>> vstupTrans;
        /// <summary>
        /// Holds a min and a max for each dimension, which retransformacia uses to map centroids
        /// back; an empty list means no mapping is done.
        /// </summary>
        private List<minMax> minMaxHodnoty;
        private int dim;

        public Kmeans(List<List<double>> vst, List<List<double>> vstTrans, List<minMax> mnMxHodnoty)
        {
            vstup = vst;
            vstupTrans = vstTrans;
            minMaxHodnoty = mnMxHodnoty;
            // dim is read from the first transformed vector, so vstupTrans must not be empty and
            // every vector is taken to have this length.
            dim = vstupTrans[0].Count;
        }

        public double ucenie(int pocKlastrov, bool zobrazVysledok, bool ulozitModel)     //volane mimo triedy
        {
            pocetKlastrov = pocKlastrov;
            // This reset is needed because zvolPociatocneCentroidy adds to this field directly, so
            // otherwise it would start with the previous run's centroids.
            centroidy = new List<List<double>>();
            klastre = new List<List<int>>();
            new_centroidy = new List<List<double>>();

            centroidy = zvolPociatocneCentroidy(vstupTrans, pocetKlastrov);
            klastre = vytvorKlastre(vstupTrans, centroidy);
            new_centroidy = urcNoveCentroidy(vstupTrans, klastre, centroidy);

            int cntr = 1;
            // The loop ends only when the recomputed means equal the current centroids exactly,
            // which happens once no vector changes cluster, because the means then come from the
            // same members; there is no iteration cap.
            while (!rovnakeCentroidy(centroidy, new_centroidy))
            {
                // klastre is rebuilt from the centroids just adopted, so klastre and centroidy
                // always describe the same assignment, and chybovaFunkcia relies on that.
                centroidy = new_centroidy;
                klastre = vytvorKlastre(vstupTrans, new_centroidy);
                new_centroidy = urcNoveCentroidy(vstupTrans, klastre, centroidy);
                cntr++;
            }

            double vychodzia_chybova_fcia = chybovaFunkcia();

            if (ulozitModel)
                ulozModel(ref centroidy);

            if (zobrazVysledok)
            {
                // The scatter plot is drawn only for two-dimensional data; the text listing below
                // does not depend on dim.
                if (dim == 2)
                {
                    VysledokForm vysledokForm = new VysledokForm();
                    vysledokForm.Title = "K_Means";
                    zobrazGraf(vysledokForm, 0);
                }
                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText p = new VysledokText();
                    p.Title = "K_means - textový výpis";
                    string s = " ";
                    // Each cluster is written as its 1-based number followed by its members'
                    // names, looked up by input index; e.g. a first cluster with members 3 and 5
                    // gives "1. klaster" and then names 3 and 5, each followed by a comma.
                    for (int j = 0; j < klastre.Count; j++)
                    {
                        s = s + (j + 1).ToString() + ". klaster\n";
                        for (int i = 0; i < klastre[j].Count; i++)
                            s = s + vstupneHodnoty.nazvyVstupVektory[klastre[j][i]] + ", ";
                        s = s + "\n\n";
                    }
                    p.vysledokTextBox.Text = s;
                    p.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    p.Show();
                }

            }

            return vychodzia_chybova_fcia;
        }

        /// <summary>
        /// Draws random indices and keeps a vector only if it differs in some component from every
        /// centroid chosen so far, so duplicate input rows cannot give two identical starting
        /// centroids; the chosen rows are added by reference, not copied.
        /// </summary>
        private List<List<double>> zvolPociatocneCentroidy(List<List<double>> vstup, int pocetKlastrov)
        {
            // A request for more clusters than there are vectors is capped at the vector count.
            if (pocetKlastrov > vstup.Count)
                pocetKlastrov = vstup.Count;

            bool jeUzZvoleny = false;
            Random r = new Random();
            int k; // indexová premenná náhodne vybraného vstupného vektora
            int cntr = 0;
            while (centroidy.Count != pocetKlastrov)
            {
                cntr++;
                jeUzZvoleny = false;
                k = r.Next(vstup.Count);
                for (int i = 0; i < centroidy.Count; i++)
                    if (rovnakeVektory(vstup[k], centroidy[i]))
                    {
                        jeUzZvoleny = true;
                        break;
                    }
                if (!jeUzZvoleny)
                    centroidy.Add(vstup[k]);
                // This is integer division: with 10 vectors the loop gives up after 60 draws (60 /
                // 10 = 6 > 5). That can leave fewer centroids than requested when the data has too
                // few distinct vectors.
                if (cntr / vstup.Count > 5)
                {
                    // v zoznamoch vstup je menej rovnakých vektorov ako je nastavený počet klastrov -> nemôžem mať viacej klastrov
                    break;
                }

            }
            if (pocetKlastrov < centroidy.Count)
                pocetKlastrov = centroidy.Count;

            return centroidy;
        }
        /// <summary>
        /// Puts each vector index in the list of its nearest centroid by squared distance. On a tie
        /// the lower centroid index wins, because only a strictly smaller distance replaces the
        /// current best. A centroid that is nearest to no vector gets an empty list.
        /// </summary>
        private List<List<int>> vytvorKlastre(List<List<double>> vstup, List<List<double>> centroidy)
        {
            List<List<int>> klaster = new List<List<int>>();

            for (int i = 0; i < centroidy.Count; i++)
                klaster.Add(new List<int>());

            for (int i = 0; i < vstup.Count; i++)
            {
                double minDist = double.MaxValue;
                double dist;
                int indexCentroidu = 0;

                for (int j = 0; j < centroidy.Count; j++)
                {
                    dist = vzdialenostVektorov(vstup[i], centroidy[j]);
                    if (dist < minDist)
                    {
                        minDist = dist;
                        indexCentroidu = j;
                    }
                }
                klaster[indexCentroidu].Add(i);
            }
            return klaster;
        }
        /// <summary>
        /// Each new centroid is the per-dimension mean of its cluster's members; e.g. members (0,2)
        /// and (4,6) give (2,4). An empty cluster gives the zero vector instead of a division by
        /// zero.
        /// </summary>
        private List<List<double>> urcNoveCentroidy(List<List<double>> vstup, List<List<int>> klastre, List<List<double>> centroidy)
        {
            List<List<double>> new_centroid = new List<List<double>>();
            for (int i = 0; i < centroidy.Count; i++)
            {
                List<double> novyCentroid = new List<double>();
                double temp = 0;
                for (int j = 0; j < dim; j++)
                {
                    temp = 0;
                    for (int k = 0; k < klastre[i].Count; k++)
                        temp = temp + vstup[klastre[i][k]][j];
                    if (klastre[i].Count == 0)
                        temp = 0;
                    else
                        temp = temp / klastre[i].Count;
                    novyCentroid.Add(temp);
                }
                new_centroid.Add(novyCentroid);
            }
            return new_centroid;
        }
        /// <summary>
        /// Compares doubles exactly, with no tolerance; lists with different counts are unequal.
        /// </summary>
        private bool rovnakeCentroidy(List<List<double>> x, List<List<double>> y)
        {
            if (x.Count != y.Count)
                return false;
            else
            {
                for (int i = 0; i < x.Count; i++)
                {
                    for (int j = 0; j < x[i].Count; j++)
                        if (x[i][j] != y[i][j])
                            return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the squared Euclidean distance with no square root; e.g. (1,2) and (4,6) give 9
        /// + 16 = 25. This keeps the nearest-centroid order and is also what chybovaFunkcia sums.
        /// Vectors of different lengths give -1.
        /// </summary>
        private double vzdialenostVektorov(List<double> x, List<double> y)
        {
            if (x.Count != y.Count)
                return -1;
            double vzdialenost = 0;
            for (int i = 0; i < x.Count; i++)
                vzdialenost = vzdialenost + (x[i] - y[i]) * (x[i] - y[i]);
            return vzdialenost;
        }
        /// <summary>
        /// Compares only the first x.Count components, so y must be at least as long as x.
        /// </summary>
        private bool rovnakeVektory(List<double> x, List<double> y)
        {
            for (int i = 0; i < x.Count; i++)
                if (x[i] != y[i])
                    return false;

            return true;
        }
        /// <summary>
        /// Undoes min-max scaling for each component as v * (max - min) + min; e.g. 0.5 with min 2
        /// and max 10 gives 6. When max equals min, the component is multiplied by max. With an
        /// empty minMaxHodnoty the input list itself is returned.
        /// </summary>
        public List<double> retransformacia(List<double> vektor)
        {
            List<double> vyslednyVektor = new List<double>();
            for (int i = 0; i < vektor.Count; i++)
            {
                if (minMaxHodnoty.Count != 0)
                    if (minMaxHodnoty[i].max == minMaxHodnoty[i].min)
                        vyslednyVektor.Add(vektor[i] * minMaxHodnoty[i].max);
                    else
                        vyslednyVektor.Add(vektor[i] * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                else
                    return vektor;  //ak vstup nebol transformovany, tak nebude ani retransformovany
            }
            return vyslednyVektor;
        }
        /// <summary>
        /// Sums the squared distance from each vector to its cluster's centroid in transformed
        /// space. It needs ucenie or pouziKMeansModel to run first, because both fields are null
        /// until then.
        /// </summary>
        public double chybovaFunkcia()
        {
            double value = 0;
            for (int i = 0; i < klastre.Count; i++)
            {
                for (int j = 0; j < klastre[i].Count; j++)
                    value = value + vzdialenostVektorov(vstupTrans[klastre[i][j]], centroidy[i]);
            }
            return value;
        }
        /// <summary>
        /// Hands out the internal list itself, so changes the caller makes alter this object's
        /// state.
        /// </summary>
        public void vratZoznamCentroidy(out List<List<double>> vysledneCentroidy)
        {
            vysledneCentroidy = centroidy;
        }
        public void vratZoznamKlastre(out List<List<int>> vysledneKlastre)
        {
            vysledneKlastre = klastre;
        }

        // klastre v povodnych suradniciach, kazdy vlastnou farbou, a ich centroidy
        private void zobrazGraf(VysledokForm vysledokForm, int typGrafu)
        {
            // Clusters are drawn from the original-coordinate vectors, so the centroids, which
            // live in transformed space, are mapped back before they are added as large black
            // points.
            vykreslenieGrafu.pridajKlastre(vysledokForm.plotter, klastre, vstup);
            vykreslenieGrafu.pridajBody(vysledokForm.plotter, centroidy.Select(c => retransformacia(c)), System.Windows.Media.Colors.Black, 10);
            vysledokForm.Show();
        }

        private void ulozModel(ref List<List<double>> centroidy)        //ulozi model ak nieje chybny
        {
            // Puts the centroid list into the shared vstupneHodnoty and raises both loaded-model
            // flags; pouziKMeansModel later clusters with exactly this list.
            if (centroidy != null)
            {
                vstupneHodnoty.KMeansModel = centroidy;
                vstupneHodnoty.KmeansNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }

        public void pouziKMeansModel(bool zobrazVysledok)
        {
            // Makes a single assignment pass against the saved centroids and never updates them,
            // so the clusters reflect the stored model as it is.
            klastre = vytvorKlastre(vstupTrans, vstupneHodnoty.KMeansModel);
            centroidy = vstupneHodnoty.KMeansModel;

            if (zobrazVysledok)
            {
                if (dim == 2)
                {
                    VysledokForm vysledokForm = new VysledokForm();
                    vysledokForm.Title = "K_Means";
                    zobrazGraf(vysledokForm, 0);
                }
                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText p = new VysledokText();
                    p.Title = "K_means - textový výpis";
                    string s = " ";
                    for (int j = 0; j < klastre.Count; j++)
                    {
                        s = s + (j + 1).ToString() + ". klaster\n";
                        for (int i = 0; i < klastre[j].Count; i++)
                            s = s + vstupneHodnoty.nazvyVstupVektory[klastre[j][i]] + ", ";
                        s = s + "\n\n";
                    }
                    p.vysledokTextBox.Text = s;
                    p.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    p.Show();
                }
            }
        }
    }

}
