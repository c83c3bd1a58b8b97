/*
 * Trains a grid of weight vectors on scaled inputs, saves the weights as the shared Kohonen model
 * in vstupneHodnoty, and can show the result. Training has two phases. The first uses a high
 * learning rate and a shrinking neighbourhood radius, so neighbours of the winner move too,
 * weighted by a Gaussian. The second sets the radius to zero and moves only the winner. Weights
 * sit in the base-class list vahy, one row per neuron at row*sirka+column. For display,
 * two-dimensional weights are scaled back and plotted over the raw inputs. For the text listing,
 * the neurons are clustered with Kmeans and each input is listed under its nearest neuron's
 * cluster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Klastrovanie_WPF
{
    class KohonenMap : SOM
    {
        /// <summary>
        /// Untransformed inputs, used only to draw the gray points behind the grid.
        /// </summary>
        public List<List<double>> vstupPovodny;
        /// <summary>
        /// The same list is handed to the base constructor. After training, each entry is matched
        /// to its nearest neuron for the text listing.
        /// </summary>
        private List<List<double>> vstupTrans;
        /// <summary>
        /// Per-dimension min and max read by retransformacia. It must be empty or have at least as
        /// many entries as a weight vector has components.
        /// </summary>
        private List<minMax> minMaxHodnoty;
        private int dim;
        private int pocetIteracii;
        public double parUc;                           //parameter ucenia, meni sa v priebehu ucenia

        /// <summary>
        /// vstTrans must not be empty, because dim is read from its first vector. Every input and
        /// weight vector is assumed to have that many components.
        /// </summary>
        public KohonenMap(List<List<double>> vst, List<List<double>> vstTrans, List<minMax> mnMxHodnoty, int sirka, int vyska, int pocIteracii)
            : base(vstTrans, sirka, vyska)
        {
            this.vstupPovodny = vst;
            this.vstupTrans = vstTrans;
            this.minMaxHodnoty = mnMxHodnoty;
            this.dim = vstupTrans[0].Count;
            this.pocetIteracii = pocIteracii;
        }

        /// <summary>
        /// Runs 1000 coarse epochs and then pocetIteracii-1 fine epochs, each drawing vstup.Count
        /// vectors; with 5000 iterations that is 5999 epochs. It then saves the weights before any
        /// display.
        /// </summary>
        public void uciaciProces(bool zobrazVysledok)
        {
            //1000 iteracii priblizne usporiada neurony do zakladneho tvaru hlavnmych komponentov
            for (int pocetKrokov = 0; pocetKrokov < 1000; pocetKrokov++)
            {
                // Falls linearly from 0.5 at step 0 to 0.5*51/1050 ≈ 0.024 at step 999, so the
                // rate never reaches zero in this phase.
                parUc = 0.5 * (1.0 - pocetKrokov / 1050.0);      //fcia 1.0-pocetKrokov/1050.0 zabezpecuje lineárny klesajúci priebeh parametra

                for (int i = 0; i < vstup.Count; i++)
                {
                    List<double> vstupVektor = nahodneVyberVektor();     //losuje sa vstupny vektor
                    // The winner is returned as [row, column], which is how aktualizujVahy indexes
                    // vahy.
                    int[] vitaz = urcNajblizsiNeuronPrincipSvedomia(vstupVektor);    //urci neuron, ktoreho vekotor je najblizsi vstupnemu
                    aktualizujVahy(vitaz, vstupVektor); //obnovia sa vahy neuronov
                }

                // The radius drops by one per epoch and stops at 1, so neighbours keep being
                // pulled for the whole first phase. For example, radius 5 reaches 1 after four
                // epochs.
                if (polomer > 1)
                    polomer--;
            }

            // A radius of 0 switches aktualizujVahy to the branch that moves only the winning
            // neuron.
            polomer = 0;

            //co ostava z iteracii je pouzite na hlavne ucenie SOM siete
            for (int pocetKrokov = 1; pocetKrokov < pocetIteracii; pocetKrokov++)
            {
                // For N = 5000 the rate goes from 0.02*(1-1/5000) = 0.019996 down to 0.02/5000 =
                // 0.000004. If pocetIteracii is 1 or less, this phase runs no epochs.
                parUc = 0.02 * (1.0 - (double)pocetKrokov / pocetIteracii);      //fcia zabezpecuje lineárne klesajúci priebeh parametra

                for (int i = 0; i < vstup.Count; i++)
                {
                    List<double> vstupVektor = nahodneVyberVektor();     //losuje sa vstupny vektor
                    int[] vitaz = urcNajblizsiNeuronPrincipSvedomia(vstupVektor);    //urci neuron, ktoreho vekotor je najblizsi vstupnemu

                    aktualizujVahy(vitaz, vstupVektor);             //obnovia sa vahy neuronov
                }
            }

            // Stores a reference to vahy rather than a copy, so later changes to this map's
            // weights also appear in the saved model.
            ulozKohonenMapaModel(ref vahy);

            if (zobrazVysledok)
            {
                //2D vizualizácia - pre dvojrozmerný vstupný priestor je vahy každého neurónu tiež dvojrozmerný vektor, ktorý definuje súradnice neurónu vo vstupnom priestore
                if (dim == 2)
                {
                    VysledokForm vysledkovaObrazovka = new VysledokForm();
                    vysledkovaObrazovka.Title = "Kohonenová mapa";

                    zobrazGraf(vysledkovaObrazovka, 0);
                }

                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText textovyVysledok = new VysledokText();
                    textovyVysledok.Title = "Kohonenová mapa - textový výpis";

                    //spravim kmeans na kohonena a potom priradim vektory kmeans
                    //v dalsom kroku priradim vektory kohonenovi podla toho k ktorej kmeans grupe patria
                    List<minMax> transformacneHodnoty;
                    List<List<double>> vstupVektorTrans = transformujData(vahy, out transformacneHodnoty);

                    // Kmeans gets the raw weights, their transformed copy and its min-max values,
                    // so it clusters neurons the way it would cluster input data.
                    Kmeans kmeansKohonen = new Kmeans(vahy, vstupVektorTrans, transformacneHodnoty);
                    kmeansKohonen.ucenie(vstupneHodnoty.KmeansPocetKlastrov, false, false);

                    List<List<int>> klasterKohonen;
                    // Each cluster is read as a list of neuron indices into vahy; the comparison
                    // with vektorNeuron below depends on that.
                    kmeansKohonen.vratZoznamKlastre(out klasterKohonen);

                    //premiena indexy vektorov kmeans na indexy vektorov Kohonenovej zakladnej sady
                    List<List<int>> klasterKohonenOrig = new List<List<int>>();
                    for (int i = 0; i < klasterKohonen.Count; i++)
                        klasterKohonenOrig.Add(new List<int>());

                    for (int i = 0; i < vstupTrans.Count; i++)
                    {
                        int[] najNeuron = urcNajblizsiNeuron(vstupTrans[i]);
                        // Uses the same row*sirka+column layout as vahy. For example, on a 5-wide
                        // grid, neuron [2,3] is row 13.
                        int vektorNeuron = najNeuron[0] * sirka + najNeuron[1];

                        // After a match, the inner break ends the k loop and this flag makes the
                        // next j pass break the outer loop, so each input goes into at most one
                        // cluster. An input whose neuron is in no cluster is listed nowhere.
                        bool stopnutie = false;
                        for (int j = 0; j < klasterKohonen.Count; j++)
                        {
                            if (stopnutie == true)
                            {
                                stopnutie = false;
                                break;
                            }

                            for (int k = 0; k < klasterKohonen[j].Count; k++)
                                if (vektorNeuron == klasterKohonen[j][k])
                                {
                                    klasterKohonenOrig[j].Add(i);
                                    stopnutie = true;
                                    break;
                                }
                        }
                    }

                    // The text starts with a space. Each cluster gets a header numbered from 1,
                    // then its input names, each followed by ", ". Names come from
                    // nazvyVstupVektory by input index, so that list must follow the order of
                    // vstupTrans.
                    string textOK = " ";
                    for (int i = 0; i < klasterKohonenOrig.Count; i++)
                    {
                        textOK += (i + 1).ToString() + ". klaster\n";

                        for (int j = 0; j < klasterKohonenOrig[i].Count; j++)
                            textOK += vstupneHodnoty.nazvyVstupVektory[klasterKohonenOrig[i][j]] + ", ";
                        textOK += "\n\n";
                    }

                    textovyVysledok.vysledokTextBox.TextWrapping = TextWrapping.Wrap;
                    textovyVysledok.vysledokTextBox.Text = textOK;

                    textovyVysledok.Show();
                }
            }
        }
        /// <summary>
        /// With radius &gt; 0, every neuron whose grid distance d to the winner is at most the
        /// radius moves toward the input by parUc*exp(-d²/(2σ²)), where σ = radius/2. For radius 4
        /// (σ 2): d 0 gives 1, d 2 gives exp(-0.5) ≈ 0.61, and d 4 gives exp(-2) ≈ 0.14. With
        /// radius 0, only the winner moves, by parUc.
        /// </summary>
        private void aktualizujVahy(int[] vitaz, List<double> vstupVektor)
        {
            if (polomer != 0)
            {
                for (int i = 0; i < vyska; i++)
                    for (int j = 0; j < sirka; j++)
                    {
                        double gauss;
                        int vzdNeuronov = vzdialenostNeuronov(i, j, vitaz);         //da vzdialenost dvoch neuronov, jedneho vytazneho a jedneho aktualizovaneho

                        if (vzdNeuronov <= polomer)
                        {
                            gauss = Math.Exp(-1 * (Math.Pow(vzdNeuronov, 2) / (2 * Math.Pow(polomer / 2d, 2))));

                            for (int k = 0; k < dim; k++)
                                vahy[i * sirka + j][k] += parUc * gauss * (vstupVektor[k] - vahy[i * sirka + j][k]);
                        }
                    }
            }
            else
            {
                int i = vitaz[0];
                int j = vitaz[1];

                for (int k = 0; k < dim; k++)
                    vahy[i * sirka + j][k] += parUc * (vstupVektor[k] - vahy[i * sirka + j][k]);
            }
        }

        /// <summary>
        /// Undoes min-max scaling per component as x*(max-min)+min; for example, min 10, max 30 and
        /// x 0.25 give 15. A constant dimension (max equal to min) gives x*max. With no min-max
        /// values, the same vector instance is returned unchanged.
        /// </summary>
        public List<double> retransformacia(List<double> vektor)
        {
            List<double> retransVektor = new List<double>();

            //neznama dimenzia
            //generalizujem - dimraz sa rovna dimenzi vektorov (klastrov)
            for (int i = 0; i < vektor.Count; i++)
            {
                // The empty check sits inside the loop, so an empty vektor still yields a new
                // empty list.
                if (minMaxHodnoty.Count != 0)
                    if ((minMaxHodnoty[i].max - minMaxHodnoty[i].min) == 0)
                        retransVektor.Add(vektor[i] * minMaxHodnoty[i].max);
                    else
                        retransVektor.Add(vektor[i] * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                else
                    return vektor;
            }

            return retransVektor;
        }

        // vstupne body, neurony a spojnice susednych neuronov mriezky
        private void zobrazGraf(VysledokForm vysledkovaObrazovka, int typGrafu)
        {
            // Draws raw inputs as gray points of size 4, then the grid from the scaled-back
            // weights, using sirka and vyska to link neighbours, and shows the window.
            vykreslenieGrafu.pridajBody(vysledkovaObrazovka.plotter, vstupPovodny, System.Windows.Media.Colors.Gray, 4);
            vykreslenieGrafu.pridajMriezku(vysledkovaObrazovka.plotter, vahy.Select(v => retransformacia(v)).ToList(), sirka, vyska);
            vysledkovaObrazovka.Show();
        }

        /// <summary>
        /// Hands out the same list instance as vahy, so a caller who edits it changes this map's
        /// weights.
        /// </summary>
        public void vratZoznamNeuronyMriezka(out List<List<double>> vysledneVahy)
        {
            //vykresli sa zo zaoblenych vah neuronu
            vysledneVahy = vahy;
        }

        /// <summary>
        /// A null list leaves the shared model and all flags untouched; otherwise the global
        /// nacitanyModel flag is set as well.
        /// </summary>
        private void ulozKohonenMapaModel(ref List<List<double>> vahy)
        {
            if (vahy != null)
            {
                vstupneHodnoty.KohonenModel = vahy;
                vstupneHodnoty.KohonenNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }

        /// <summary>
        /// Replaces vahy with the previously saved weights and does no training. That model must
        /// match this map's grid width and the dimension of vstupTrans, since both are used to read
        /// it. If none was saved, vahy becomes null. The display steps match the end of
        /// uciaciProces.
        /// </summary>
        public void pouziNaucenyModel(bool zobrazVysledok)
        {
            vahy = vstupneHodnoty.KohonenModel;

            if (zobrazVysledok)
            {
                //2D vizualizácia - pre dvojrozmerný vstupný priestor je vahy každého neurónu tiež dvojrozmerný vektor, ktorý definuje súradnice neurónu vo vstupnom priestore
                if (dim == 2)
                {
                    VysledokForm vysledkovaObrazovka = new VysledokForm();
                    vysledkovaObrazovka.Title = "Kohonenová mapa";

                    zobrazGraf(vysledkovaObrazovka, 0);
                }

                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText textovyVysledok = new VysledokText();
                    textovyVysledok.Title = "Kohonenová mapa - textový výpis";

                    //spravim kmeans na kohonena a potom priradim vektory kmeans
                    //v dalsom kroku priradim vektory kohonenovi podla toho k ktorej kmeans grupe patria
                    List<minMax> transformacneHodnoty;
                    List<List<double>> vstupVektorTrans = transformujData(vahy, out transformacneHodnoty);

                    Kmeans kmeansKohonen = new Kmeans(vahy, vstupVektorTrans, transformacneHodnoty);
                    kmeansKohonen.ucenie(vstupneHodnoty.KmeansPocetKlastrov, false, false);

                    List<List<int>> klasterKohonen;
                    kmeansKohonen.vratZoznamKlastre(out klasterKohonen);

                    //premiena indexy vektorov kmeans na indexy vektorov Kohonenovej zakladnej sady
                    List<List<int>> klasterKohonenOrig = new List<List<int>>();
                    for (int i = 0; i < klasterKohonen.Count; i++)
                        klasterKohonenOrig.Add(new List<int>());

                    // Maps inputs to neuron clusters the same way as in uciaciProces, with the
                    // same at-most-one-cluster rule.
                    for (int i = 0; i < vstupTrans.Count; i++)
                    {
                        int[] najNeuron = urcNajblizsiNeuron(vstupTrans[i]);
                        int vektorNeuron = najNeuron[0] * sirka + najNeuron[1];

                        bool stopnutie = false;
                        for (int j = 0; j < klasterKohonen.Count; j++)
                        {
                            if (stopnutie == true)
                            {
                                stopnutie = false;
                                break;
                            }

                            for (int k = 0; k < klasterKohonen[j].Count; k++)
                                if (vektorNeuron == klasterKohonen[j][k])
                                {
                                    klasterKohonenOrig[j].Add(i);
                                    stopnutie = true;
                                    break;
                                }
                        }
                    }

                    string textOK = " ";
                    for (int i = 0; i < klasterKohonenOrig.Count; i++)
                    {
                        textOK += (i + 1).ToString() + ". klaster\n";

                        for (int j = 0; j < klasterKohonenOrig[i].Count; j++)
                            textOK += vstupneHodnoty.nazvyVstupVektory[klasterKohonenOrig[i][j]] + ", ";
                        textOK += "\n\n";
                    }

                    textovyVysledok.vysledokTextBox.TextWrapping = TextWrapping.Wrap;
                    textovyVysledok.vysledokTextBox.Text = textOK;

                    textovyVysledok.Show();
                }
            }
        }
    }
}
