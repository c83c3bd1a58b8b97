/*
 * Self-organizing map on a grid of vyska rows by sirka columns whose weight vectors are stored row
 * by row in vahy at index row * sirka + column. The constructor starts every weight at random in
 * [0, 1), which matches the range produced by transformujData's per-dimension min-max scaling.
 * nahodneVyberVektor draws training vectors, urcNajblizsiNeuron or its conscience variant returns
 * the winner as a [row, column] pair, and vzdialenostNeuronov gives the Manhattan grid distance
 * from a winner. The conscience variant keeps win and ban counters across calls, so one instance
 * should serve a whole training run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Klastrovanie_WPF
{
    class SOM
    {
        public int sirka;
        public int vyska;
        /// <summary>
        /// polomer starts at the larger grid side.
        /// </summary>
        public int polomer;
        public List<List<double>> vahy;
        public List<List<double>> vstup;
        /// <summary>
        /// Pool of input vectors not yet drawn in the current pass; it holds the same row lists as
        /// vstup.
        /// </summary>
        public List<List<double>> kopiaVstup;

        /// <summary>
        /// Per-neuron win counts, per-neuron ban counters and the total number of
        /// conscience-variant calls, all indexed row * sirka + column.
        /// </summary>
        private List<int> pocetVitazstievNeuronov;
        private List<int> zakazNeuronov;
        private int pocetVsetkychVitazstiev;
        private Random rn = new Random(); // jeden generator pre cely proces ucenia

        public SOM(List<List<double>> vst, int sir, int vys)
        {
            sirka = sir;
            vyska = vys;
            vstup = vst;
            polomer = Math.Max(vyska, sirka);
            kopiaVstup = new List<List<double>>();
            for (int i = 0; i < vstup.Count; i++)
                kopiaVstup.Add(vstup[i]);
            vahy = new List<List<double>>();
            pocetVitazstievNeuronov = new List<int>();
            zakazNeuronov = new List<int>();

            for (int i = 0; i < vyska * sirka; i++)
            {
                List<double> val = new List<double>();
                // Weight length is taken from the first input vector, so vst must not be empty.
                for (int j = 0; j < vstup[0].Count; j++)
                    val.Add(rn.NextDouble());
                pocetVitazstievNeuronov.Add(0);
                zakazNeuronov.Add(0);
                vahy.Add(val);
            }

            pocetVsetkychVitazstiev = 0;
        }



        /// <summary>
        /// Funkcia nahodne vyberie vektor zo vstupnej mnoziny dat kedze sa nepostupuje polohovo
        /// </summary>
        public List<double> nahodneVyberVektor()
        {
            // Draws without replacement and refills the pool once it is empty, so each vector is
            // returned once per full pass in random order; with 3 vectors, calls 1 to 3 return all
            // three and call 4 starts a new pass.
            if (kopiaVstup.Count == 0)
            {
                for (int i = 0; i < vstup.Count; i++)
                    kopiaVstup.Add(vstup[i]);
            }
            int n = rn.Next(kopiaVstup.Count);
            List<double> vektor = kopiaVstup[n];
            kopiaVstup.RemoveAt(n);
            return vektor;
        }

        /// <summary>
        /// Funkcia urci najblizsi neuron k vstupnemu vektoru
        /// </summary>
        public int[] urcNajblizsiNeuron(List<double> vstupVektor)
        {
            // Row-major scan; the strict comparison keeps the first neuron found at the smallest
            // squared distance.
            int[] indexNejb = new int[2];
            double vzdialenostMin = Double.MaxValue;

            for (int i = 0; i < vyska; i++)
            {
                for (int j = 0; j < sirka; j++)
                {
                    double aktVzd = vzdialenostVektorov(vstupVektor, vahy[i * sirka + j]);
                    if (vzdialenostMin > aktVzd)
                    {
                        vzdialenostMin = aktVzd;
                        indexNejb[0] = i;
                        indexNejb[1] = j;
                    }
                }
            }
            return indexNejb;
        }


        /// <summary>
        /// Funkcia urci najblizsi neuron, pokial je v sieti zapnuty princip svedomia
        /// </summary>
        public int[] urcNajblizsiNeuronPrincipSvedomia(List<double> vstupVektor)
        {
            int[] indexNejb = new int[2];
            double vzdialenostMin = Double.MaxValue;            

            for (int i = 0; i < vyska; i++)
            {
                for (int j = 0; j < sirka; j++)
                {
                    double aktVzd = vzdialenostVektorov(vstupVektor, vahy[i * sirka + j]);
                    if (vzdialenostMin > aktVzd)
                    {
                        vzdialenostMin = aktVzd;
                        indexNejb[0] = i;
                        indexNejb[1] = j;
                    }
                }
            }

            pocetVitazstievNeuronov[indexNejb[0] * sirka + indexNejb[1]]++;
            // The total grows on every call, including calls whose winner is later replaced.
            pocetVsetkychVitazstiev++;

            // If the winner still has a ban counter, or its wins now exceed 1.5 times the average,
            // the win is taken back and its counter drops by one. The winner is then searched
            // again among neurons whose counter is 0, and that neuron gets the win. A newly banned
            // neuron gets 2, lowered at once to 1, so it is skipped now; the next time it wins,
            // its counter reaches 0 and it may be picked again in the rescan.
            if(zakazNeuronov[indexNejb[0] * sirka + indexNejb[1] ] != 0 || neuronNaZakazany(indexNejb[0] * sirka + indexNejb[1]))
            {
                pocetVitazstievNeuronov[indexNejb[0] * sirka + indexNejb[1]]--;
                zakazNeuronov[indexNejb[0] * sirka + indexNejb[1]]--;

                vzdialenostMin = Double.MaxValue;
                for (int i = 0; i < vyska; i++)
                {
                    for (int j = 0; j < sirka; j++)
                    {
                        if (zakazNeuronov[i * sirka + j] != 0)
                            continue;
                        double aktVzd = vzdialenostVektorov(vstupVektor, vahy[i * sirka + j]);
                        if (vzdialenostMin > aktVzd)
                        {
                            vzdialenostMin = aktVzd;
                            indexNejb[0] = i;
                            indexNejb[1] = j;
                        }
                    }
                }
                pocetVitazstievNeuronov[indexNejb[0] * sirka + indexNejb[1]]++;
            }

            return indexNejb;
        }


        /// <summary>
        /// Funkcia porovna priemerny pocet vyhier neuronov s pocetom vyhier aktualneho neuronu
        /// </summary>
        private bool neuronNaZakazany(int indexVitazNeuron)
        {
            // Average wins per neuron, raised to at least 5, so no neuron is banned before it has
            // more than 7.5 wins; with 4 neurons and 40 total wins the average is 10 and a neuron
            // needs more than 15 wins.
            double priemPocetVyhier = (double)pocetVsetkychVitazstiev / (sirka * vyska);
            if (priemPocetVyhier < 5)
                priemPocetVyhier = 5;
            if (pocetVitazstievNeuronov[indexVitazNeuron] > 1.5 * priemPocetVyhier)
            {
                zakazNeuronov[indexVitazNeuron] = 2;
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Funkcia vrati vzdialenost neuronov v Manhattan metrike
        /// </summary>
        public int vzdialenostNeuronov(int x_sur, int y_sur, int[] vitaz)
        {
            // vitaz[0] is compared with x_sur and vitaz[1] with y_sur, matching the [row, column]
            // order returned by the winner searches; winner [1,2] and neuron (3,0) give 2 + 2 = 4.
            int vzdX = Math.Abs(vitaz[0] - x_sur);
            int vzdY = Math.Abs(vitaz[1] - y_sur);

            return vzdX + vzdY;
        }


        /// <summary>
        /// Funkcia vrati vzdialenost vektorov v 
        /// </summary>
        public double vzdialenostVektorov(List<double> x, List<double> y)
        {
            // Squared Euclidean distance; vectors of different length yield -1.
            if (x.Count != y.Count)
                return -1;

            double sucet = 0.0;

            for (int i = 0; i < x.Count; i++)
            {
                sucet += (x[i] - y[i]) * (x[i] - y[i]);
            }

            return sucet;
        }


        /// <summary>
        /// Funkcia transformuje hodnoty na intervaly <0,1>
        /// </summary>
        public List<List<double>> transformujData(List<List<double>> data, out List<minMax> minMaxHodnoty)
        {
            minMaxHodnoty = new List<minMax>();
            List<double> transVektor;
            List<List<double>> transData = new List<List<double>>();

            // Scales each dimension to [0, 1] by (x - min) / (max - min), so 2, 4, 6 become 0,
            // 0.5, 1, and a dimension whose values are all equal becomes 1. data must be non-empty
            // with rows of equal length, and the ranges are returned for mapping back.
            int dimenzia = data[0].Count;
            for (int dim = 0; dim < dimenzia; dim++)
            {
                double maxD = Double.MinValue;
                double minD = Double.MaxValue;
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i][dim] < minD)
                        minD = data[i][dim];
                    if (data[i][dim] > maxD)
                        maxD = data[i][dim];
                }
                minMax mnmx = new minMax(minD, maxD);
                minMaxHodnoty.Add(mnmx);
            }

            for (int i = 0; i < data.Count; i++)
            {
                transVektor = new List<double>();
                for (int j = 0; j < dimenzia; j++)
                {
                    if (minMaxHodnoty[j].min == minMaxHodnoty[j].max)
                        transVektor.Add(1);
                    else
                        transVektor.Add((data[i][j] - minMaxHodnoty[j].min) / (minMaxHodnoty[j].max - minMaxHodnoty[j].min));
                }
                transData.Add(transVektor);
            }

            return transData;
        }

    }
}
