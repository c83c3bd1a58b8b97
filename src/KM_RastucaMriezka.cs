/*
 * Trains a self-organising map whose rectangular grid of neurons grows while it learns, then shows
 * the result as a plot and as a text list of clusters. uciaciProces runs two phases on the
 * transformed input: a growth phase that inserts a whole row or column between the most frequently
 * winning neuron and its farthest grid neighbour, and a fine-tuning phase on the fixed grid with a
 * decaying learning rate. The weights, row-major in vahy with sirka columns and vyska rows, are
 * shared with pocetVitazstiev, which must keep one win counter per neuron. The trained weights are
 * stored in vstupneHodnoty, and pouziNaucenyModel reloads them there and shows the same output
 * without training.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Klastrovanie_WPF
{
    class KM_RastucaMriezka : SOM
    {
        //parametre
        int lambdaR, lambdaD;
        /// <summary>
        /// Overwritten on every fine-tuning step, so after uciaciProces it holds the final rate
        /// 0.005, not the value read from the settings.
        /// </summary>
        public double parUc;
        double parUceniaD;
        int maxPocetNeuronov;
        double Gsirka;

        /// <summary>
        /// Untransformed input, used only to plot the points on the original scale.
        /// </summary>
        public List<List<double>> vstupPovodny;
        List<List<double>> vstupTrans;
        List<minMax> minMaxHodnoty;

        int dim;
        /// <summary>
        /// Win counts per neuron in the same row-major order as vahy; its length must grow with
        /// every inserted neuron.
        /// </summary>
        List<int> pocetVitazstiev = new List<int>();


        public KM_RastucaMriezka(List<List<double>> vst, List<List<double>> vstTrans, List<minMax> mnMxHodnoty, int maxPocNeur) : base(vstTrans, 2, 2)
        {
            lambdaR = vstupneHodnoty.RastMriezLamdaR;
            // Fine-tuning lasts 200 steps per neuron and ends at learning rate 0.005.
            lambdaD = 200;
            parUceniaD = 0.005;
            
            parUc = vstupneHodnoty.RastMriezParUcenia;
            Gsirka = vstupneHodnoty.RastMriezSirkaGauss;
            maxPocetNeuronov = maxPocNeur;

            vstupPovodny = vst;
            vstupTrans = vstTrans;
            minMaxHodnoty = mnMxHodnoty;

            // The dimension comes from the first transformed vector, so the input must not be
            // empty.
            dim = vstupTrans[0].Count;
            
            pocetVitazstiev = new List<int>();
            for (int i = 0; i < vyska*sirka; i++)
                pocetVitazstiev.Add(0);
        }

        public void uciaciProces(bool zobrazVysledok)
        {
            int pocetKrokov = 0;
            // The grid only grows, so this loop ends once the neuron count reaches
            // maxPocetNeuronov; a single insertion can overshoot it.
            while (sirka * vyska < maxPocetNeuronov)
            {
                List<double> vstupVektor = nahodneVyberVektor();
                int[] vitaz = urcNajblizsiNeuron(vstupVektor);
                // Converts the winner's (row, column) to its row-major index, e.g. row 1, column 2
                // on a 3-wide grid gives 5.
                pocetVitazstiev[vitaz[0] * sirka + vitaz[1]] += 1;
                
                aktualizujVahy(vitaz, vstupVektor);

                // pocetKrokov is never reset, but the threshold grows with the grid: with lambdaR
                // 10 a 2x2 grid grows at step 40, and the new 6 neurons next trigger growth at
                // step 60.
                if (pocetKrokov == sirka * vyska * lambdaR)
                {
                    pridajNoveNeurony();
                }
                
                pocetKrokov++;
            }

            // Fine-tuning runs on the final grid size, e.g. 12 neurons give 2400 steps.
            int tmax = sirka * vyska * lambdaD;
            double parUcZaciatok = parUc;
            for (int t = 1; t <= tmax; t++)
            {
                // Exponential decay from the starting rate to 0.005: with a start of 0.5, t =
                // tmax/2 gives 0.5 * 0.01^0.5 = 0.05, and t = tmax gives exactly 0.005.
                parUc = parUcZaciatok * Math.Pow(parUceniaD / parUcZaciatok, ((double)t / tmax));
                
                List<double> vstupVektor = nahodneVyberVektor();
                int[] vitaz = urcNajblizsiNeuron(vstupVektor);
                pocetVitazstiev[vitaz[0] * sirka + vitaz[1]] += 1;

                aktualizujVahy(vitaz, vstupVektor);
            }

            ulozRastMriezkaModel(ref vahy);
            
            if (zobrazVysledok)
            {
                //graf
                if (dim == 2)
                {
                    VysledokForm forma = new VysledokForm();
                    forma.Title = "Kohonenová mapa s rastúcou mriežkou";
                    zobrazGraf(forma, 0);
                }

                //text
                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText forma = new VysledokText();
                    forma.Title = "Kohonenová mapa s rastúcou mriežkou - textový výpis";

                    List<minMax> minMaxVykresli;
                    // K-means clusters the neurons' weight vectors, not the input, so each cluster
                    // is a set of neuron indices.
                    List<List<double>> vykresli = transformujData(vahy, out minMaxVykresli);

                    Kmeans Kmn = new Kmeans(vahy, vykresli, minMaxVykresli);
                    Kmn.ucenie(vstupneHodnoty.KmeansPocetKlastrov, false, false);

                    List<List<int>> klastre;
                    Kmn.vratZoznamKlastre(out klastre);

                    //zoznam pre vstupne vektory v triedach
                    List<List<int>> zoznamTried = new List<List<int>>();
                    for (int i = 0; i < klastre.Count; i++)
                        zoznamTried.Add(new List<int>());
                    
                    // Each input is assigned to the cluster containing its winning neuron; the
                    // first matching cluster wins and an input whose neuron is in no cluster is
                    // left out.
                    for (int x = 0; x < vstupTrans.Count; x++)
                    {
                        int[] v = urcNajblizsiNeuron(vstupTrans[x]);
                        int uzolIndex = v[0] * sirka + v[1];

                        bool breakSlucka = false;
                        for (int i = 0; i < klastre.Count; i++)
                        {
                            if (breakSlucka)
                                break;

                            for (int j = 0; j < klastre[i].Count; j++)
                            {
                                if (uzolIndex == klastre[i][j])
                                {
                                    zoznamTried[i].Add(x);
                                    breakSlucka = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Clusters are numbered from 1 and list input names from nazvyVstupVektory by
                    // input index, each followed by a comma.
                    string output = " ";
                    for (int i = 0; i < zoznamTried.Count; i++)
                    {
                        output += (i+1) + ". klaster\n";
                        for (int j = 0; j < zoznamTried[i].Count; j++)
                            output += vstupneHodnoty.nazvyVstupVektory[zoznamTried[i][j]] + ", ";
                        output += "\n\n";
                    }

                    forma.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    forma.vysledokTextBox.Text = output;

                    forma.Show();
                }
            }
        }

        /// <summary>
        /// Every neuron moves toward the input, weighted by a Gaussian of its grid distance from
        /// the winner, so with width 1 the winner moves by the full rate and a distance-1 neighbour
        /// by about 0.61 of it.
        /// </summary>
        void aktualizujVahy(int[] vitaz, List<double> vstupVektor)
        {
            for (int y = 0; y < vyska; y++)
            {
                for (int x = 0; x < sirka; x++)
                {
                    int g = vzdialenostNeuronov(y, x, vitaz);
                    double h = Math.Exp(-1 * (Math.Pow(g, 2) / (2 * Math.Pow(Gsirka, 2))));
                    for (int d = 0; d < dim; d++)
                        vahy[y * sirka + x][d] += parUc * h * (vstupVektor[d] - vahy[y * sirka + x][d]);
                }
            }
        }

        /// <summary>
        /// Counts are cleared after each insertion, so the next choice only reflects wins since the
        /// grid last grew.
        /// </summary>
        void pridajNoveNeurony()
        {
            //najviac vyhravajuci neuron
            int[] vitaz = urcNajviacVyhravajuciNeuron();

            //najvzdialenejsi najblizsi sused
            int[] nastupca = urcNajvzdialensiNeuron(vitaz);

            //vlozenie noveho(-ych) neuronov
            vlozNeurony(vitaz, nastupca);

            //reset aktivit
            for (int i = 0; i < vyska * sirka; i++)
                pocetVitazstiev[i] = 0;
        }

        int[] urcNajviacVyhravajuciNeuron()
        {
            int[] najvitaz = new int[2];

            int maxVitazstva = pocetVitazstiev.Max( r => r );
            int v = 0;
            // With ties, the lowest row-major index is taken.
            while (pocetVitazstiev[v] != maxVitazstva)
                v++;

            // Index back to (row, column): with sirka 3, index 7 gives row 2, column 1.
            najvitaz[0] = v / sirka;
            najvitaz[1] = v - najvitaz[0] * sirka;

            return najvitaz;
        }

        /// <summary>
        /// Among the grid neighbours at distance 1, picks the one whose weight vector is farthest
        /// from the winner's.
        /// </summary>
        int[] urcNajvzdialensiNeuron(int[] vitaz)
        {
            double najvacsiRozdiel = Double.MinValue;
            int[] najbliz = new int[2];

            for (int y = 0; y < vyska; y++)
            {
                for (int x = 0; x < sirka; x++)
                {
                    if (vzdialenostNeuronov(y, x, vitaz) == 1)
                    {
                        double rozdiel = vzdialenostVektorov(vahy[y * sirka + x], vahy[vitaz[0] * sirka + vitaz[1]]);
                        if (rozdiel > najvacsiRozdiel)
                        {
                            najvacsiRozdiel = rozdiel;
                            najbliz[0] = y;
                            najbliz[1] = x;
                        }
                    }
                }
            }

            return najbliz;
        }

        /// <summary>
        /// Inserts a column when winner and neighbour share a row, otherwise a row, between them;
        /// each new neuron is the average of the two neurons in its row or column.
        /// </summary>
        void vlozNeurony(int[] vitaz, int[] sused)
        {
            List<List<double>> noveNeurony = new List<List<double>>();

            if (vitaz[0] == sused[0])
            {//nove stlpce
                int min = Math.Min(vitaz[1], sused[1]);

                // Averages are computed before any insertion, while the old sirka still matches
                // the layout of vahy.
                for (int i = 0; i < vyska; i++)
                {
                    List<double> novyVektor = new List<double>();
                    for (int j = 0; j < dim; j++)
                        novyVektor.Add((vahy[i * sirka + vitaz[1]][j] + vahy[i * sirka + sused[1]][j]) / 2.0);
                    noveNeurony.Add(novyVektor);
                }

                for (int i = 0; i < vyska; i++)
                {
                    // The + i skips the neurons already inserted in earlier rows: with sirka 3 and
                    // min 0, row 0 gets index 1 and row 1 gets 3 + 1 + 1 = 5.
                    vahy.Insert(i*sirka +min + 1 + i, noveNeurony[i]);
                    pocetVitazstiev.Add(0);
                }

                // Width is raised only after all insertions, because the index formulas above need
                // the old width.
                sirka += 1;
            }
            else
            {//nove riadky
                int min = Math.Min(vitaz[0], sused[0]);

                for (int i = 0; i < sirka; i++)
                {
                    List<double> novyVektor = new List<double>();
                    for (int j = 0; j < vahy[0].Count; j++)
                        novyVektor.Add((vahy[vitaz[0] * sirka + i][j] + vahy[sused[0] * sirka + i][j]) / 2.0);
                    noveNeurony.Add(novyVektor);
                }

                for (int i = 0; i < sirka; i++)
                {
                    // The new row goes straight after row min, so its neurons take consecutive
                    // indices.
                    vahy.Insert((min + 1) * sirka + i, noveNeurony[i]);
                    pocetVitazstiev.Add(0);
                }

                vyska += 1;
            }
        }

        /// <summary>
        /// Undoes min-max scaling: with min 10 and max 20, 0.5 becomes 15; with min equal to max
        /// the value is multiplied by max, and with no min/max data the same vector is returned.
        /// </summary>
        public List<double> retransformacia(List<double> vektor)
        {
            List<double> vektorRetrans = new List<double>();

            for (int i = 0; i < vektor.Count; i++)
            {
                if (minMaxHodnoty.Count != 0)
                {
                    if (minMaxHodnoty[i].max == minMaxHodnoty[i].min)
                        vektorRetrans.Add(vektor[i] * minMaxHodnoty[i].max);
                    else
                        vektorRetrans.Add(vektor[i] * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                }
                else
                    return vektor;
            }

            return vektorRetrans;
        }

        // vstupne body, neurony a spojnice susednych neuronov mriezky
        private void zobrazGraf(VysledokForm forma, int typGrafu)
        {
            vykreslenieGrafu.pridajBody(forma.plotter, vstupPovodny, System.Windows.Media.Colors.Gray, 4);
            // Weights are rescaled to the input's original range so the grid is drawn over the
            // untransformed points.
            vykreslenieGrafu.pridajMriezku(forma.plotter, vahy.Select(v => retransformacia(v)).ToList(), sirka, vyska);
            forma.Show();
        }

        /// <summary>
        /// Stores a reference to the weight list and the grid size, so later changes to vahy also
        /// show in the stored model.
        /// </summary>
        void ulozRastMriezkaModel(ref List<List<double>> vahy)
        {
            if (vahy != null)
            {
                vstupneHodnoty.RastMriezkaModel = vahy;
                vstupneHodnoty.RastMriezkaModelSirka = sirka;
                vstupneHodnoty.RastMriezkaModelVyska = vyska;
                vstupneHodnoty.RastMriezkaNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }


        /// <summary>
        /// Shows output for a stored model without training; dim and vstupTrans still come from the
        /// data given to the constructor.
        /// </summary>
        public void pouziNaucenyModel(bool zobrazVysledok)
        {
            // Width and height must match the stored weights, since all indexing is row-major with
            // sirka columns.
            vahy = vstupneHodnoty.RastMriezkaModel;
            sirka = vstupneHodnoty.RastMriezkaModelSirka;
            vyska = vstupneHodnoty.RastMriezkaModelVyska;

            if (zobrazVysledok)
            {
                //graf
                if (dim == 2)
                {
                    VysledokForm forma = new VysledokForm();
                    forma.Title = "Kohonenová mapa s rastúcou mriežkou";
                    zobrazGraf(forma, 0);
                }

                //text
                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText forma = new VysledokText();
                    forma.Title = "Kohonenová mapa s rastúcou mriežkou - textový výpis";

                    List<minMax> minMaxVykresli;
                    List<List<double>> vykresli = transformujData(vahy, out minMaxVykresli);

                    Kmeans Kmn = new Kmeans(vahy, vykresli, minMaxVykresli);
                    Kmn.ucenie(vstupneHodnoty.KmeansPocetKlastrov, false, false);

                    List<List<int>> klastre;
                    Kmn.vratZoznamKlastre(out klastre);

                    //zoznam pre vstupne vektory v triedach
                    List<List<int>> zoznamTried = new List<List<int>>();
                    for (int i = 0; i < klastre.Count; i++)
                        zoznamTried.Add(new List<int>());

                    for (int x = 0; x < vstupTrans.Count; x++)
                    {
                        int[] v = urcNajblizsiNeuron(vstupTrans[x]);
                        int uzolIndex = v[0]*sirka + v[1];

                        bool breakSlucka = false;
                        for (int i = 0; i < klastre.Count; i++)
                        {
                            if (breakSlucka)
                                break;

                            for (int j = 0; j < klastre[i].Count; j++)
                            {
                                if (uzolIndex == klastre[i][j])
                                {
                                    zoznamTried[i].Add(x);
                                    breakSlucka = true;
                                    break;
                                }
                            }
                        }
                    }

                    string output = " ";
                    for (int i = 0; i < zoznamTried.Count; i++)
                    {
                        output += (i + 1) + ". klaster\n";
                        for (int j = 0; j < zoznamTried[i].Count; j++)
                            output += vstupneHodnoty.nazvyVstupVektory[zoznamTried[i][j]] + ", ";
                        output += "\n\n";
                    }

                    forma.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    forma.vysledokTextBox.Text = output;
                                        
                    forma.Show();
                }
            }
        }
    }
}
