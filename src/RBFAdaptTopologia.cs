using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Klastrovanie_WPF
{
    partial class RBFAdaptTopologia
    {
        private List<List<double>> vstupPovodny;
        private List<List<double>> vstupTrans;      // transformované body na vstup
        private List<minMax> minMaxHodnotyVstup;
        private int dimVstup;                       // dimenzia vstupného vektora
        /// <summary>
        /// One row per RBF unit, at the same index as in RbfJednotky. Each row has dimVystup
        /// weights.
        /// </summary>
        public List<List<double>> vahy = new List<List<double>>();
        private List<RBFJednotka> RbfJednotky = new List<RBFJednotka>();                // RBF jednotky
        private List<List<double>> vystupPozadovanyTrans;
        private int dimVystup;                      // dimenzia požadovaného výstupu
        private List<List<double>> vysledkySiete;
        private List<List<double>> vystupyPozadovaneBezDuplicit;
        private List<List<int>> klastre;
        // Premenné pre jednotlivé Algoritmy
        // ****************************** EMRAN **********************************************
        List<List<int>>       RBFJednotkyPotreba = new List<List<int>>();
        List<int>             RBFpotrebaPoslednyVzor; // 0 - ak nie je RBF jednotka potrebná; 1 - ak sa zaradí počas procesu učenia do siete (RBF je potrebná)
        // ****************************** EKF ************************************************
        //---------------------EKF algoritmus ---------------------------------------------
        List<List<double>>  P;              // Covariance matrix Pn(k)
        /// <summary>
        /// P is z×z and R is dimVystup×dimVystup; inicializujEKF rebuilds both.
        /// </summary>
        List<List<double>>  R;              // Measurement noise covariance
        double              p0, q;
        int                 z;              // parameter vector size z=(nr x 1) = (rozmer+1)RBF
        
        /// <summary>
        /// inicializácia parametrov vstupného RBF
        /// </summary>
        /// <param name="vstup"> povodné nenormalizované vstupy (nepoužíva sa) </param>
        /// <param name="vstupTransformovany"> transformované vstufy do rovnakého rozsahu </param>
        /// <param name="minMaxHodnotyVstupov"> ukladanie min max pre retransformáciu reprezentantov ak je to potrebné </param>
        /// <param name="vystupTransformovany"> transformovanie všetkých požadovaných výstupov </param>
        public RBFAdaptTopologia(List<List<double>> vstup, List<List<double>> vstupTransformovany, 
                                List<minMax> minMaxHodnotyVstupov, List<List<double>> vystupTransformovany)
        {
            this.vstupPovodny   = vstup; 

            // transformovanie
            this.vstupTrans     = vstupTransformovany;
            this.minMaxHodnotyVstup = minMaxHodnotyVstupov;
            // Both transformed lists must be non-empty. Their first rows fix the input and output
            // dimensions for every later vector.
            this.dimVstup       = vstupTrans[0].Count;
            this.vystupPozadovanyTrans = vystupTransformovany;
            this.dimVystup      = this.vystupPozadovanyTrans[0].Count;
            // Computed once here. Its order fixes the cluster numbering used by
            // spracujVysledkyDoKlastrov.
            this.vystupyPozadovaneBezDuplicit = this.urcPozadovaneVystupyBezDuplicit();
        }

        /// <summary>
        /// Vytvorenie prvej jednotky RBF vstupom sa stane aktuálny vektor s indexom idx, vykoná sa to len raz
        /// </summary>
        /// <param name="vektor"> vektor ktorý slúži ako stred RBF funkcie </param>
        void vytvorPrvuRbfJednotku(List<double> vektor)
        {
            // Fixed width 0.5. Later units derive their width from the distance to the nearest
            // unit.
            RBFJednotka rbf = new RBFJednotka(vektor, 0.5);
            RbfJednotky.Add(rbf);
            Random nahodneCislo = new Random();
            // Inicializácia váhy do RBF
            List<double> vahy = new List<double>();
            // Random.NextDouble lies in [0, 1), so each weight lies in [−1, 1).
            for (int dim = 0; dim < dimVystup; dim++)
                vahy.Add(2 * nahodneCislo.NextDouble() - 1);        // <-1,1>
            this.vahy.Add(vahy);
        }

        /// <summary>
        /// Metóda spočítajVystupSiete
        /// </summary>
        /// <param name="vstupVektor"> vstupný vektor pre ktorý sa rátajú jednotlíve hodnoty </param>
        /// <param name="indexNajblizsiaRBF">premenná ktorá si vráti index najbližšej RBF z výpočtov</param>
        /// <param name="vzdialenostOdNajblizsiaRBF">vráti vzdialenosť od najbližšej RBF</param>
        /// <param name="vystupNajblizsiaRBF">vráti výstup z RBF najbližšieje k vstupnému vektoru</param>
        /// <returns></returns>
        List<double> spocitajVystupSiete(List<double> vstupVektor, out int indexNajblizsiaRBF, out double vzdialenostOdNajblizsiaRBF, out double vystupNajblizsiaRBF)
        {
            List<double> vystupRBF = new List<double>();
            List<double> vystupSiete = new List<double>();

            // Needs at least one unit; with none, vystupRBF[0] below throws. Because the
            // comparison is strict, ties keep the lower index.
            vzdialenostOdNajblizsiaRBF = double.MaxValue;
            indexNajblizsiaRBF = 0;
            double vzdialenostOdRBF;
            for (int i = 0; i < RbfJednotky.Count; i++)
            {
                vystupRBF.Add(spocitajRbfFunkciu(vstupVektor, ref i, out vzdialenostOdRBF));
                
                if (vzdialenostOdRBF < vzdialenostOdNajblizsiaRBF)
                {
                    vzdialenostOdNajblizsiaRBF = vzdialenostOdRBF;
                    indexNajblizsiaRBF = i;
                }
            }
            vystupNajblizsiaRBF = vystupRBF[indexNajblizsiaRBF];
                    
            double vystup;
            // Output i = Σ_j vahy[j][i]·φ_j, with no bias term. vahy[j] must belong to
            // RbfJednotky[j].
            for (int i = 0; i < dimVystup; i++)
            {
                vystup = 0;
                for (int j = 0; j < RbfJednotky.Count; j++)
                    vystup += vahy[j][i] * vystupRBF[j];
                vystupSiete.Add(vystup);
            }
            return vystupSiete;
        }

        /// <summary>
        /// metóda spočítajVýstupNormalizovanýSiete
        /// </summary>
        /// <param name="vstupVektor"> vstupný vektor pre ktorý sa rátajú výstupy RBF </param>
        /// <returns></returns>
        List<int> spocitajNormalizovanVystupSiete(List<double> vstupVektor)
        {
            // For each output, every unit's contribution w·φ is divided by the largest
            // contribution to that output. A unit whose ratio exceeds EMRANDelta for any output is
            // flagged 1. Example: contributions 0.8 and 0.1 with delta 0.2 give ratios 1 and
            // 0.125, so the flags are 1 and 0. The result has one entry per unit, in unit order.
            List<double> vystupRBF = new List<double>();			// normalizovaný výstup
            double vzdialenostOdRBF;

            // vystup jednotlivych RBF funkcii
            for (int i = 0; i < RbfJednotky.Count; i++)
                vystupRBF.Add(spocitajRbfFunkciu(vstupVektor, ref i, out vzdialenostOdRBF));
                       
            List<int> vystupRBFnormalizovany = new List<int>();
            for (int i = 0; i < RbfJednotky.Count; i++)
                vystupRBFnormalizovany.Add(0);
           
            List<double> akyJeVystup = new List<double>();
            double vahaRBF_VyNajvacsi;
            for (int i = 0; i < dimVystup; i++)
            {
                vahaRBF_VyNajvacsi = double.MinValue;
                akyJeVystup.Clear();
                for (int j = 0; j < RbfJednotky.Count; j++)
                {
                    akyJeVystup.Add((vahy[j][i] * vystupRBF[j]));
                    if ((vahy[j][i] * vystupRBF[j]) > vahaRBF_VyNajvacsi)
                        vahaRBF_VyNajvacsi = (vahy[j][i] * vystupRBF[j]);
                }

                for (int j = 0; j < RbfJednotky.Count; j++)
                {
                    // Flags are only set here, never cleared, so a 1 from one output stays.
                    if ((akyJeVystup[j] / vahaRBF_VyNajvacsi) > vstupneHodnoty.EMRANDelta)
                        vystupRBFnormalizovany[j] = 1;
                }
            }
            return vystupRBFnormalizovany;      // vracia pole jednotiek a núl z každého výstupu
        }


        /// <summary>
        /// Výpočet aktivitnej funkcie RBF
        /// </summary>
        /// <param name="vektor"> vstupný vektor </param>
        /// <param name="index"> index aktuálnej RBF funkcie </param>
        /// <param name="vzdialenost"> vráti vzdialenosť od najbližšej RBF pre RAN-ERF </param>
        /// <returns></returns>
        double spocitajRbfFunkciu(List<double> vektor, ref int index, out double vzdialenost)
        {
            // vzdialenostVektorov returns the squared distance, so φ = exp(−d²/σ²). The out value
            // is then turned into the plain distance. Example: d² = 0.25 and σ = 0.5 give φ = e^−1
            // ≈ 0.368 and a distance of 0.5. index is only read.
            vzdialenost = vzdialenostVektorov(vektor, RbfJednotky[index].stred);
            double vystup = Math.Exp(-1 * vzdialenost / Math.Pow(RbfJednotky[index].sirkaRbfJednotky, 2));
            // prepočet vzdialenosti
            vzdialenost = Math.Sqrt(vzdialenost);

            return vystup;
        }

        /// <summary>
        /// štvorec euklidovskej vzdialenosti dvoch vektorov
        /// </summary>
        /// <param name="x"> nulty vektor </param>
        /// <param name="y"> prvý vektor </param>
        /// <returns></returns>
        double vzdialenostVektorov(List<double> x, List<double> y)
        {
            double sucet = 0; // aktuálna hodnota
            // Squared Euclidean distance. The length comes from x, so y must have at least as many
            // elements. Empty vectors give 0.
            for (int i = 0; i < x.Count; i++)
                sucet += (x[i] - y[i]) * (x[i] - y[i]);

            return sucet;
        }

        /// <summary>
        /// skutocny vystup - pozadovany vystup = odchylka 
        /// </summary>
        /// <param name="skutocnyVystup"> spočítany výstup pomocou siete </param>
        /// <param name="pozadovanyVystup"> transformovaný pozadovaný výstup </param>
        /// <returns></returns>
        List<double> spocitajOdchylkuSiete(List<double> skutocnyVystup, List<double> pozadovanyVystup)
        {
            // The sign is desired minus computed. pridajNovuRBF stores this vector as the new
            // weights, and the EKF update adds K times it to the parameters.
            List<double> odchylka = new List<double>();
            for (int i = 0; i < dimVystup; i++)
                odchylka.Add(pozadovanyVystup[i] - skutocnyVystup[i]);

            return odchylka;
        }

        /// <summary>
        /// Pridanie novej RBF jednotky s nasledujúcimi parametrami
        /// </summary>
        /// <param name="vstupVektor"> vstupný vektor ktorý sa priradí do jednotky ako stred </param>
        /// <param name="odchylkaSieteVektor"> aktuálna odchylka pre inicializáciu vektora váh vo vystupnych neurónoch </param>
        /// <param name="vzdialenostOdNajblizsiaRBF"> euklidovska vzdialenost od najblizsej RBF funckie k vstupnemu vektoru </param>
        /// <param name="PrekryvanieRBFJednotiek"> konštanta 1-1.5 </param>
        void pridajNovuRBF(List<double> vstupVektor, List<double> odchylkaSieteVektor, double vzdialenostOdNajblizsiaRBF, double PrekryvanieRBFJednotiek)
        {
            // Width = overlap × distance to the nearest unit. Example: overlap 1.2 and distance
            // 0.5 give 0.6. The weights are the current error vector, so at its own center (φ = 1)
            // the new unit adds exactly the missing output there. The error list is stored as
            // given.
            RBFJednotka rbfJednotka = new RBFJednotka(vstupVektor, PrekryvanieRBFJednotiek * vzdialenostOdNajblizsiaRBF);
            RbfJednotky.Add(rbfJednotka);
            vahy.Add(odchylkaSieteVektor);
        }

        /// <summary>
        /// výpočet euklidovskej normy vektora
        /// </summary>
        /// <param name="vektor"></param>
        /// <returns></returns>
        double euklidovaNorma(List<double> vektor)
        {
            double norma = 0;
            for (int i = 0; i < vektor.Count; i++)
                norma += Math.Pow(vektor[i], 2);
            return Math.Sqrt(norma);
        }

        /// <summary>
        /// metóda odstráni RBF jednotku z prvku v parametri
        /// </summary>
        /// <param name="index">index RBF jednotky ktorý sa odstrňuje</param>
        void odstranRBFJednotku(int index)
        {
            // vahy is indexed like RbfJednotky, so both must lose the same index.
            RbfJednotky.RemoveAt(index);
            vahy.RemoveAt(index);
        }

        /// <summary>
        /// metóda, ktorá slúži na spracovanie vstupných vekorov s RBF do vygenerovaných klastrov
        /// </summary>
        /// <param name="vstupneVektory">vstupné vektory pre ktoré sa spočítajú hodnoty z RDB a zaradia sa dojednotlivých klastrov</param>
        public void spracujVektory(List<List<double>> vstupneVektory,string titulok_okna, bool zobrazVysledok = true)
        {
            vysledkySiete = new List<List<double>>();
            List<double> vystupRBF;
            List<double> vystupSiete;

            for (int i = 0; i < vstupneVektory.Count; i++)
            {
                vystupRBF = new List<double>();
                for (int j = 0; j < RbfJednotky.Count; j++)
                    vystupRBF.Add(spocitajRbfFunkciu(vstupneVektory[i], ref j));

                vystupSiete = new List<double>();
                for (int dim = 0; dim < dimVystup; dim++)
                {
                    double vystup = 0;
                    for (int j = 0; j < RbfJednotky.Count; j++)
                        vystup += vahy[j][dim] * vystupRBF[j];

                    vystupSiete.Add(vystup);
                }
                vysledkySiete.Add(vystupSiete);
            }

            spracujVysledkyDoKlastrov(vysledkySiete);

            // The graph is drawn only for two-dimensional input.
            if (zobrazVysledok && vstupTrans[0].Count == 2)
            {
                VysledokForm vysledky = new VysledokForm();
                vysledky.Title = titulok_okna;
                zobrazGraf(vysledky, vstupneVektory);
            }

            if (zobrazVysledok && vstupneHodnoty.TextVypisVysledkovCheckbox)
            {
                VysledokText vystupOkno = new VysledokText();
                vystupOkno.Title = titulok_okna + "- textový výpis";
                String vystup = " ";
                // Clusters are numbered from 1. Names are looked up by each vector's position in
                // vstupneVektory.
                for (var i = 0; i < klastre.Count; i++)
                {
                    vystup += ((i + 1).ToString() + ". klaster" + "\n");
                    for (var j = 0; j < klastre[i].Count; j++)
                        vystup += (vstupneHodnoty.nazvyVstupVektory[klastre[i][j]] + ", ");
                    vystup += "\n\n";
                }

                vystupOkno.vysledokTextBox.Text = vystup;
                vystupOkno.vysledokTextBox.TextWrapping = TextWrapping.Wrap;
                vystupOkno.Show();
            }
        }

        /// <summary>
        /// metóda spocita aktivitnu funkciu
        /// </summary>
        /// <param name="vektor">vstupný vektor ktorý sa dosadí do funkcie ako x</param>
        /// <param name="index">index na ktorej hodnote z RBF jednotiek sa aktuálne nachádzame</param>
        /// <returns>hodnotu z RBF jednotky</returns>
        double spocitajRbfFunkciu(List<double> vektor, ref int index)
        {
            double vzdialenost;

            return spocitajRbfFunkciu(vektor, ref index, out vzdialenost);
        }

        /// <summary>
        /// metóda na spracovanie vysledkov do klastrov
        /// </summary>
        /// <param name="vysledky">klastre</param>
        void spracujVysledkyDoKlastrov(List<List<double>> vysledky)
        {
            klastre = new List<List<int>>();
            // One cluster per distinct desired output, so some clusters may stay empty.
            for (int i = 0; i < vystupyPozadovaneBezDuplicit.Count; i++)
                klastre.Add(new List<int>());

            for (int i = 0; i < vysledky.Count; i++)
            {
                double vzdialenost;
                double minVzdialenost = double.MaxValue;
                int indexKlaster = 0;

                for (int j = 0; j < vystupyPozadovaneBezDuplicit.Count; j++)
                {
                    vzdialenost = vzdialenostVektorov(vysledky[i], vystupyPozadovaneBezDuplicit[j]);
                    // Strict comparison, so on a tie the vector goes to the lower cluster index.
                    if (vzdialenost < minVzdialenost)
                    {
                        minVzdialenost = vzdialenost;
                        indexKlaster = j;
                    }
                }
                klastre[indexKlaster].Add(i);
            }
        }

        /// <summary>
        /// metóda určuje pala jedinečnosti výstupov (ak by bol výstup 50 krát to isté mrhanie miesta)
        /// </summary>
        /// <returns>polase pozadovaných výstupov bez duplikátov pozadovaných výstupov</returns>
        List<List<double>> urcPozadovaneVystupyBezDuplicit()
        {
            List<List<double>> PozadovaneVystupyBezDuplicit = new List<List<double>>();
            // Keeps first occurrences in input order. Only exact matches (squared distance 0)
            // count as duplicates. Requires at least one desired output.
            PozadovaneVystupyBezDuplicit.Add(vystupPozadovanyTrans[0]);
            bool jeRovnaky;

            for (int i = 1; i < vystupPozadovanyTrans.Count; i++)
            {
                jeRovnaky = false;
                for (int j = 0; j < PozadovaneVystupyBezDuplicit.Count; j++)
                {
                    if (vzdialenostVektorov(vystupPozadovanyTrans[i], PozadovaneVystupyBezDuplicit[j]) == 0)
                    {
                        jeRovnaky = true;
                        break;
                    }
                }
                if (!jeRovnaky)
                    PozadovaneVystupyBezDuplicit.Add(vystupPozadovanyTrans[i]);
            }

            return PozadovaneVystupyBezDuplicit;
        }
        
        /// <summary>
        /// retransformacia
        /// </summary>
        /// <param name="vektor"></param>
        /// <param name="minMaxHodnoty"></param>
        /// <returns></returns>
        List<double> retransformacia(List<double> vektor, List<minMax> minMaxHodnoty)
        {
            List<double> retransformovanyVektor = new List<double>();

            // Inverse of min–max scaling, v·(max − min) + min. Example: 0.25 with min 10 and max
            // 30 gives 15. A constant feature (max = min) is multiplied by max instead. With no
            // min–max data, the same list is returned unchanged.
            for (int i = 0; i < vektor.Count; i++)
            {
                if (minMaxHodnoty.Count != 0)
                {
                    if (minMaxHodnoty[i].max == minMaxHodnoty[i].min)
                        retransformovanyVektor.Add(vektor[i] * minMaxHodnoty[i].max); 
                    else
                        retransformovanyVektor.Add(vektor[i] * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                }
                else
                    return vektor;
            }
            
            return retransformovanyVektor;
        }

        /// <summary>
        /// Graf: vektory po klastroch v povodnych suradniciach a stredy RBF jednotiek
        /// </summary>
        private void zobrazGraf(VysledokForm vysledokForm, List<List<double>> vstupneVektory)
        {
            // Both the vectors and the unit centers are mapped back to original coordinates before
            // plotting.
            vykreslenieGrafu.pridajKlastre(vysledokForm.plotter, klastre, vstupneVektory.Select(v => retransformacia(v, minMaxHodnotyVstup)).ToList());
            vykreslenieGrafu.pridajBody(vysledokForm.plotter, RbfJednotky.Select(r => retransformacia(r.stred, minMaxHodnotyVstup)), System.Windows.Media.Colors.Black, 10);
            vysledokForm.Show();
        }

        /// <summary>
        /// RAN_EKF algoritmus pre tvorbu RBF siete
        /// </summary>
        public void RANEKFUciaciProces()
        {
            // premenne potrebne v kazdom kroku k
            List<double>    vypocitanyVystup, odchylkaSiete;           
            double          vzdialenostOdNajblizsiaRBF;      
            double          vystupNajblizsiaRBF;             
            int             indexNajblizsiaRBF;
            inicializujEKF();   // inicializacia premennych pre EKF
            // premenné pre výber trénovacích párov
            List<List<double>> vstupVektory = new List<List<double>>();             //¯ zoznam vektorov ktore sa budu postupne prechádzat
            List<List<double>> vystupHodnoty = new List<List<double>>();            //¯ pozadovane vystupy
            Random nahodneCislo = new Random();                                     // RAN-EKF začína tým, že vyberie náhodne páry trénovacích dát, pomocou ktorých sa snaží priblížíť vypočítané výstupy pomocou RBF siete k požadovaným výstupom (presnosť približovania definuje užívateľ).
            int pocetKrokov = 0;                                                    // v každom kroku algoritmu sa náhodne vyberá jeden pár vektorov
            // Only an empty network gets a random first unit. Otherwise training continues from
            // the units already in RbfJednotky, including ones assigned by pouziRANEKFModel.
            if (RbfJednotky.Count == 0) // Na začiatku je možné do siete pridať RBF jednotky
            {
                vytvorPrvuRbfJednotku(vstupTrans[nahodneCislo.Next(vstupTrans.Count)]);
                pocetKrokov++;
            }

            // urcenie pocetu iteraci procesu ucenia 
            for (int i = 0; i < vstupneHodnoty.RANEKFPocetCyklov; i++)
            {
                // The step counter restarts each cycle, so the distance threshold decays again
                // from its maximum in every cycle.
                pocetKrokov = 1;
                // Each cycle refills the pool with every training pair. A pair leaves the pool
                // only after an EKF step. When a unit is added instead, the pair stays and can be
                // drawn again, so a cycle ends only once every pair has gone through EKF.
                for (int j = 0; j < vstupTrans.Count; j++)                      // výber náhodných párov dát z trénovacích vzorov
                {
                    vstupVektory.Add(vstupTrans[j]);           
                    vystupHodnoty.Add(vystupPozadovanyTrans[j]);
                }
                while (vstupVektory.Count != 0)                                         // prechádzanie náhodných párov dát z trénovacích vzorov
                {
                    pocetKrokov++;
                    int idx = nahodneCislo.Next(vstupVektory.Count);

                    vypocitanyVystup =          spocitajVystupSiete(vstupVektory[idx], 
                                                out indexNajblizsiaRBF, 
                                                out vzdialenostOdNajblizsiaRBF,
                                                out vystupNajblizsiaRBF);
                    odchylkaSiete =             spocitajOdchylkuSiete(vypocitanyVystup, vystupHodnoty[idx]);
                    // The threshold below is max(εmax·γ^n, εmin), with n = pocetKrokov. Example:
                    // εmax 1, γ 0.9 and n 3 give 0.729, and it never drops under εmin. A unit is
                    // added only when the error norm exceeds the required accuracy and the input
                    // lies farther than this threshold from the nearest unit.
                    double normaOdchylky =      euklidovaNorma(odchylkaSiete);
                    // výpočet hodnoty minVzdialenostRbf (Gaussian width κ)
                    double minVzdialenostRbfJ = Math.Max((vstupneHodnoty.RANEKFMaxVzdialenost * Math.Pow(vstupneHodnoty.RANEKFZoslabKonstanta, pocetKrokov)), vstupneHodnoty.RANEKFMinVzdialenost);
                    // ak sa chyba siete zväčší od najblišej RBF jednotky a vzdialenosť od najbližšej RBF je menšia než aktuálna Gaussianova šírka
                    if (normaOdchylky > vstupneHodnoty.RANEKFPresnostSiete && vzdialenostOdNajblizsiaRBF > minVzdialenostRbfJ)
                        pridajNovuRBF(vstupVektory[idx], odchylkaSiete, vzdialenostOdNajblizsiaRBF, vstupneHodnoty.RANEKFPrekryvanieRBFJednotiek);
                    // inak tak musíme upravovať podľa EKF algoritmu odchylku siete
                    else
                    {
                        EKF(indexNajblizsiaRBF,  
                            vahy[indexNajblizsiaRBF], 
                            RbfJednotky[indexNajblizsiaRBF].stred, 
                            RbfJednotky[indexNajblizsiaRBF].sirkaRbfJednotky, 
                            vystupNajblizsiaRBF, vzdialenostOdNajblizsiaRBF, 
                            odchylkaSiete, 
                            vstupVektory[idx]);

                        vstupVektory.RemoveAt(idx);
                        vystupHodnoty.RemoveAt(idx);
                    }
                }                
            }
            // The saved model holds these same list objects, not copies.
            ulozRANEKFModel(ref RbfJednotky, ref vahy);

        } // koniec procesu učenia RAN_EKF

        /// <summary>
        /// Uloženie parametrov RAN-EKF RBF siete
        /// </summary>
        /// <param name="RbfJednotky">premenna obsahuje informáciou o pocte RBF jednotiek a ich vektory stredove</param>
        /// <param name="vahy">obsahuje vektor váh pre výstupné neuróny</param>
        void ulozRANEKFModel(ref List<RBFJednotka> RbfJednotky, ref List<List<double>> vahy)
        {
            if (RbfJednotky != null)
            {
                // Stores references, so later changes to RbfJednotky or vahy in this object also
                // change the saved model.
                vstupneHodnoty.RANEKFModelRBFJednotky = RbfJednotky;
                vstupneHodnoty.RANEKFModelVahy = vahy;
                vstupneHodnoty.RANEKFNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;                
            }
        }

        /// <summary>
        /// metóda na spracovanie procesu pop RAN-EKF algoritmus 
        /// </summary>
        /// <param name="zobrazVysledok"></param>
        public void pouziRANEKFModel(bool zobrazVysledok)
        {
            // Only the first weight row is compared with the current output dimension. The model
            // must have at least one unit.
            if (vstupneHodnoty.RANEKFModelVahy[0].Count == dimVystup)
            {
                // The loaded lists are used directly, not copied, so further training modifies the
                // stored model.
                RbfJednotky =       vstupneHodnoty.RANEKFModelRBFJednotky;
                vahy =              vstupneHodnoty.RANEKFModelVahy;
                spracujVektory(vstupneHodnoty.vstupDataTransform, "RANEKF-RBF", zobrazVysledok);
            }
            else
                MessageBox.Show("Počet požadovaných výstupov je rôzny od počtu výstupov v načítanom RBF modeli", "Chyba");
        }

        /// <summary>
        /// EMRAN algoritmus pre tvorbu RBF siete
        /// </summary>
        public void EMRANUciaciProces()
        {
            // premenne potrebne v kazdom kroku k
            List<double>    vypocitanyVystup, odchylkaSiete;           
            double          vzdialenostOdNajblizsiaRBF;      
            double          vystupNajblizsiaRBF;             
            int             indexNajblizsiaRBF;
            // Holds the last EMRANPosuvneOknoM error norms. It is declared outside the cycles, so
            // the window carries over from one cycle to the next.
            List<double>    vektorChyb = new List<double>();                      
            double          chyba = 0;      // Rms chyba posuvného okna  

            // premenné pre výber trénovacích párov
            List<List<double>>      vstupVektory = new List<List<double>>();    // zoznam vektorov ktore sa budu postupne prichadzat
            List<List<double>>      vystupHodnoty = new List<List<double>>();   // pozadovane vystupy
            Random                  nahodneCislo = new Random();                // RAN-EKF začína tým, že vyberie náhodne páry trénovacích dát, pomocou ktorých sa snaží priblížíť vypočítané výstupy pomocou RBF siete k požadovaným výstupom (presnosť približovania definuje užívateľ).
            
            int pocetKrokov = 0;                    // v každom kroku algoritmu sa náhodne vyberá jeden pár vektorov
            inicializujEKF();                       // inicializacia premennych pre EKF

            // Only an empty network gets a random first unit. Otherwise training continues from
            // the existing units, including ones assigned by pouziEMRANModel.
            if (RbfJednotky.Count == 0) // Na začiatku je možné do siete pridať RBF jednotky
            {
                // inicializacia 
                vytvorPrvuRbfJednotku(vstupTrans[nahodneCislo.Next(vstupTrans.Count)]);
                pocetKrokov++;
                // The first unit's history. Every unit needs one at its own index.
                List<int> potrebaRBF = new List<int>();
                RBFJednotkyPotreba.Add(potrebaRBF);
            }

            // urcenie pocetu iteraci procesu ucenia 
            for (int i = 0; i < vstupneHodnoty.EMRANPocetCyklov; i++)
            {                
                pocetKrokov = 1;
                for (int idx = 0; idx < vstupTrans.Count; idx++)    // výber náhodných párov dát z trénovacích vzorov
                {
                    vstupVektory.Add(vstupTrans[idx]);              // výber náhodných párov dát z trénovacích vzorov
                    vystupHodnoty.Add(vystupPozadovanyTrans[idx]);  // výber náhodných párov dát z trénovacích vzorov
                }
                while (vstupVektory.Count != 0)                                 // prechádzanie náhodných párov dát z trénovacích vzorov
                {
                    pocetKrokov++;
                    int idx = nahodneCislo.Next(vstupVektory.Count);
                    vypocitanyVystup =          spocitajVystupSiete(vstupVektory[idx], 
                                                out indexNajblizsiaRBF, 
                                                out vzdialenostOdNajblizsiaRBF,
                                                out vystupNajblizsiaRBF);
                    odchylkaSiete =             spocitajOdchylkuSiete(vypocitanyVystup, vystupHodnoty[idx]);
                    double normaOdchylky =      euklidovaNorma(odchylkaSiete);  
                    // zapisovanie novozistenych poloizgov do vektora
                    if (vektorChyb.Count < vstupneHodnoty.EMRANPosuvneOknoM)    
                        vektorChyb.Add(normaOdchylky);
                    else 
                    {
                        // Drops the oldest norm so the window keeps exactly M entries.
                        vektorChyb.RemoveAt(0);
                        vektorChyb.Add(normaOdchylky);
                    }
                    // vypocet RMS error over a previous sliding window:
                    chyba = 0;
                    // RMS over the window, sqrt(mean of squares). Example: norms 0.3 and 0.4 give
                    // sqrt((0.09 + 0.16)/2) ≈ 0.354.
                    foreach (double chybaOdchylka in vektorChyb)
                    {
                        chyba += (Math.Pow(chybaOdchylka, 2) / vektorChyb.Count);
                    }
                    // Adding a unit also requires this windowed RMS to exceed EMRANErms, so one
                    // large error alone does not grow the network.
                    chyba = Math.Sqrt(chyba);

                    // výpočet hodnoty minVzdialenostRbf (Gaussian width κ)
                    double minVzdialenostRbfJ = Math.Max((vstupneHodnoty.EMRANMaxVzdialenost * Math.Pow(vstupneHodnoty.EMRANZoslabKonstanta, pocetKrokov)), vstupneHodnoty.EMRANMinVzdialenost);                            
                    // ak sa chyba siete zväčší od najblišej RBF jednotky a vzdialenosť od najbližšej RBF je menšia než aktuálna Gaussianova šírka
                    if (normaOdchylky > vstupneHodnoty.EMRANPresnostSiete && 
                            vzdialenostOdNajblizsiaRBF > minVzdialenostRbfJ &&
                            chyba > vstupneHodnoty.EMRANErms)
                    {
                        // RBFJednotkyPotreba gets a new empty history at the same index as the new
                        // unit. The two lists must stay aligned for pruning.
                        pridajNovuRBF(vstupVektory[idx], odchylkaSiete, vzdialenostOdNajblizsiaRBF, vstupneHodnoty.EMRANPrekryvanieRBFJednotiek); 
                        List<int> potrebaRBF = new List<int>();
                        RBFJednotkyPotreba.Add(potrebaRBF);
                    }
                    // inak tak musíme upravovať podľa EKF algoritmu odchylku siete
                    else
                    {
                        EKF(indexNajblizsiaRBF,  
                            vahy[indexNajblizsiaRBF], 
                            RbfJednotky[indexNajblizsiaRBF].stred, 
                            RbfJednotky[indexNajblizsiaRBF].sirkaRbfJednotky, 
                            vystupNajblizsiaRBF, 
                            vzdialenostOdNajblizsiaRBF, 
                            odchylkaSiete, 
                            vstupVektory[idx]);
                        // vektor záznamov o potrebnosti RBF funkcie
                        RBFpotrebaPoslednyVzor = spocitajNormalizovanVystupSiete(vstupVektory[idx]);
                        // kontrola jej existencie ak nexistuje že sa tvorí nový neurón do vektora
                        for (int j = 0; j < RbfJednotky.Count; j++)
                        {
                            // Each unit keeps its last EMRANPosuvneOknoN flags. A flag is 1 when
                            // the unit contributed enough to this pattern.
                            if (RBFJednotkyPotreba[j].Count < vstupneHodnoty.EMRANPosuvneOknoN)
                                RBFJednotkyPotreba[j].Add(RBFpotrebaPoslednyVzor[j]);
                            else //ak už existuje a je plný nové záznamy sa tam pridajú vymazaním najstaršieho
                            {
                                RBFJednotkyPotreba[j].RemoveAt(0);
                                RBFJednotkyPotreba[j].Add(RBFpotrebaPoslednyVzor[j]);
                            }
                        }
                        // Runs after the histories are updated, so each unit is judged on a window
                        // that includes this pattern.
                        odstranRBFJednotkuDelta();     // vymazanie RBF pri delta prahu
                        vstupVektory.RemoveAt(idx);
                        vystupHodnoty.RemoveAt(idx);
                    }
                }
            }
            ulozEMRANModel(ref RbfJednotky, ref vahy);

        } // koniec procesu učenia EMRAN
        
        /// <summary>
        /// metóda odstraní jednotku RBF v prípade že delta je menej než tresh hold
        /// </summary>
        void odstranRBFJednotkuDelta()
        {
            // cyklí sa cez všetky RBF funkcný
            for (int i = 0; i < RbfJednotky.Count; i++)
            {
                // kontroluje rozsáhlosť okna potreby
                if (RBFJednotkyPotreba[i].Count >= vstupneHodnoty.EMRANPosuvneOknoN)
                {
                    // ak je daná RBF funkciaknpritebná
                    if (RBFJednotkyPotreba[i].Max() == 0)
                    {
                        // A unit is removed only when its history window is full and every flag in
                        // it is 0. Its history is removed at the same index. i is decremented so
                        // the unit that shifts into position i is checked too.
                        odstranRBFJednotku(i);
                        // vymazanie poľa záznamov pre túto jednotku
                        RBFJednotkyPotreba.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Uloženie parametrov EMRAN RBF siete
        /// </summary>
        /// <param name="RbfJednotky">premenna obsahuje informáciou o pocte RBF jednotiek a ich vektory stredove</param>
        /// <param name="vahy">obsahuje vektor váh pre výstupné neuróny</param>
        void ulozEMRANModel(ref List<RBFJednotka> RbfJednotky, ref List<List<double>> vahy)
        {
            if (RbfJednotky != null)
            {
                // Stores references, so later changes to RbfJednotky or vahy in this object also
                // change the saved model.
                vstupneHodnoty.EMRANModelRBFJednotky = RbfJednotky;
                vstupneHodnoty.EMRANModelVahy = vahy;
                vstupneHodnoty.EMRANNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }

        /// <summary>
        /// metóda na spracovanie procesu pop EMRAN algoritmu
        /// </summary>
        /// <param name="zobrazVysledok"></param>
        public void pouziEMRANModel(bool zobrazVysledok)
        {
            if (vstupneHodnoty.EMRANModelVahy[0].Count == dimVystup)
            {
                RbfJednotky =   vstupneHodnoty.EMRANModelRBFJednotky;
                vahy =          vstupneHodnoty.EMRANModelVahy;
                spracujVektory(vstupneHodnoty.vstupDataTransform, "EMRAN_RBF", zobrazVysledok);
            }
            else
                MessageBox.Show("Počet požadovaných výstupov je rôzny od počtu výstupov v načítanom RBF modeli", "Chyba");
        }


        /// <summary>
        /// metóda, ktorá používa GAP algoritmus na tvorbu siete RBF
        /// </summary>
        public void gapUciaciProces()
        {
            // premenne potrebne v kazdom kroku k
            List<double> vypocitanyVystup, odchylkaSiete;          
            double vzdialenostOdNajblizsiaRBF;      
            double vystupNajblizsiaRBF;                  
            int indexNajblizsiaRBF;                  

            // premenné pre výber trénovacích párov
            List<List<double>> vstupVektory = new List<List<double>>();     // zoznam vektorov ktore sa budu postupne prichadzat
            List<List<double>> vystupHodnoty = new List<List<double>>();    // pozadovane vystupy           
            Random nahodneCislo = new Random();                             // GAP začína tým, že vyberie náhodne páry trénovacích dát, pomocou ktorých sa snaží priblížíť vypočítané výstupy pomocou RBF siete k požadovaným výstupom (presnosť približovania definuje užívateľ).
            // ak tam nebudu RBF jednotky vytvroí sa prvá RBF jednotka na zaciatku
            int pocetKrokov = 0;                                            // v každom kroku algoritmu sa náhodne vyberá jeden pár vektorov

            // GAP always starts from an empty network, unlike RAN-EKF and EMRAN. New lists are
            // created, so the lists saved by an earlier GAP run are not changed.
            RbfJednotky = new List<RBFJednotka>();  // Aby sa mohlo viac krát spustiť učiaci proces
            vahy = new List<List<double>>();
            inicializujEKF();                       // inicializacia premennych pre EKF

            if (RbfJednotky.Count == 0) // Na začiatku je možné do siete pridať RBF jednotky
            {
                // inicializacia 
                vytvorPrvuRbfJednotku(vstupTrans[nahodneCislo.Next(vstupTrans.Count)]);
                pocetKrokov++;
            }

            // urcenie pocetu iteraci procesu ucenia 
            for (int i = 0; i < vstupneHodnoty.GAPPocetCyklov; i++)
            {
                pocetKrokov = 1;
                for (int j = 0; j < vstupTrans.Count; j++)          // výber náhodných párov dát z trénovacích vzorov
                {
                    vstupVektory.Add(vstupTrans[j]);                // výber náhodných párov dát z trénovacích vzorov
                    vystupHodnoty.Add(vystupPozadovanyTrans[j]);    // výber náhodných párov dát z trénovacích vzorov
                }
                while (vstupVektory.Count != 0)                                 // prechádzanie náhodných párov dát z trénovacích vzorov
                {
                    pocetKrokov ++;
                    int idx = nahodneCislo.Next(vstupVektory.Count);
                    vypocitanyVystup =          spocitajVystupSiete(vstupVektory[idx], 
                                                out indexNajblizsiaRBF, 
                                                out vzdialenostOdNajblizsiaRBF,
                                                out vystupNajblizsiaRBF);
                    odchylkaSiete =             spocitajOdchylkuSiete(vypocitanyVystup, vystupHodnoty[idx]);
                    // The growth test below also weights the error by (1.8·κ·d)^dimVstup, with κ =
                    // GAPPrekryvanieRBFJednotiek and d the distance to the nearest unit. Example:
                    // norm 0.5, κ 1, d 0.5 and dimVstup 2 give 0.5·0.9² = 0.405, which is compared
                    // with GAPPresnostSiete.
                    double normaOdchylky =      euklidovaNorma(odchylkaSiete);
                    // výpočet hodnoty minVzdialenostRbf (Gaussian width κ)
                    double minVzdialenostRbfJ = Math.Max((vstupneHodnoty.GAPMaxVzdialenost * Math.Pow(vstupneHodnoty.GAPZoslabKonstanta, pocetKrokov)), vstupneHodnoty.GAPMinVzdialenost);
                    // výpočet dostatočnej schopnosti - error criterion ε where I(xn) is the density of the training data at the point xn,
                    double kritSchopnost = normaOdchylky * Math.Pow(1.8 * vstupneHodnoty.GAPPrekryvanieRBFJednotiek * vzdialenostOdNajblizsiaRBF, dimVstup);
                    // ak sa chyba siete zväčší od najblišej RBF jednotky a vzdialenosť od najbližšej RBF je menšia než aktuálna Gaussianova šírka
                    if (normaOdchylky > vstupneHodnoty.GAPPresnostSiete &&
                        vzdialenostOdNajblizsiaRBF > minVzdialenostRbfJ &&
                        kritSchopnost > vstupneHodnoty.GAPPresnostSiete)      
                        pridajNovuRBF(vstupVektory[idx], odchylkaSiete, vzdialenostOdNajblizsiaRBF, vstupneHodnoty.GAPPrekryvanieRBFJednotiek);
                    // inak tak musíme upravovať podľa EKF algoritmu odchylku siete
                    else
                    {
                        EKF(indexNajblizsiaRBF, 
                            vahy[indexNajblizsiaRBF], 
                            RbfJednotky[indexNajblizsiaRBF].stred, 
                            RbfJednotky[indexNajblizsiaRBF].sirkaRbfJednotky, 
                            vystupNajblizsiaRBF, 
                            vzdialenostOdNajblizsiaRBF, 
                            odchylkaSiete, 
                            vstupVektory[idx]);
                        // spočítanie významnosti RBF jednotky (significance of particular RBF unit)
                        List<double> vyznamnostVahy = new List<double>();
                        // Significance of the nearest unit after its EKF step: the norm of its
                        // weights times (1.8·σ)^dimVstup. Example: σ 0.5, dimVstup 2 and weights
                        // (0.3, 0.4) give 0.81·0.5 = 0.405.
                        double vyznamnostRBFJednotky = Math.Pow(1.8 * RbfJednotky[indexNajblizsiaRBF].sirkaRbfJednotky, dimVstup);
                        for (int j = 0; j < vahy[indexNajblizsiaRBF].Count; j++)
                            vyznamnostVahy.Add(vahy[indexNajblizsiaRBF][j] * vyznamnostRBFJednotky);
                        
                        vyznamnostRBFJednotky = euklidovaNorma(vyznamnostVahy);

                        // The last unit is never removed, so the network keeps at least one. The
                        // pair leaves the pool whether or not the unit was removed.
                        if (vyznamnostRBFJednotky < vstupneHodnoty.GAPPresnostSiete && RbfJednotky.Count > 1)
                            odstranRBFJednotku(indexNajblizsiaRBF);

                        vstupVektory.RemoveAt(idx);
                        vystupHodnoty.RemoveAt(idx);
                    }
                }                
            }
            ulozGAPModel(ref RbfJednotky, ref vahy);
        } // koniec procesu učenia GAP

        /// <summary>
        /// Uloženie parametrov GAP RBF siete
        /// </summary>
        /// <param name="RbfJednotky">premenna obsahuje informáciou o pocte RBF jednotiek a ich vektory stredove</param>
        /// <param name="vahy">obsahuje vektor váh pre výstupné neuróny</param>
        void ulozGAPModel(ref List<RBFJednotka> RbfJednotky, ref List<List<double>> vahy)
        {
            if (RbfJednotky != null)
            {
                vstupneHodnoty.GAPModelRBFJednotky = RbfJednotky;
                vstupneHodnoty.GAPModelVahy = vahy;
                vstupneHodnoty.GAPNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }

        /// <summary>
        /// metóda na spracovanie procesu pop GAP algoritmus
        /// </summary>
        /// <param name="zobrazVysledok"></param>
        public void pouziGAPModel(bool zobrazVysledok)
        {
            if (vstupneHodnoty.GAPModelVahy[0].Count == dimVystup)
            {
                RbfJednotky = vstupneHodnoty.GAPModelRBFJednotky;
                vahy = vstupneHodnoty.GAPModelVahy;
                spracujVektory(vstupneHodnoty.vstupDataTransform, "GAP_RBF", zobrazVysledok);
            }
            else
                MessageBox.Show("Počet požadovaných výstupov je rôzny od počtu výstupov v načítanom RBF modeli", "Chyba");
        }

        /// <summary>
        /// inicializácia premenných pre EKF
        /// </summary>
        void inicializujEKF()
        { 
            p0 = vstupneHodnoty.EKFKovariancnaInitHodnota; q = vstupneHodnoty.EKFNahodnyKrok; 
            z = dimVystup + dimVstup + 1; 
            P = vytvorDiagonalnuMaticu(ref z, p0);      //First covariance matrix - initialized as identity matrix multiplied by a fixed constant p0, 
            R = vytvorDiagonalnuMaticu(ref dimVystup, vstupneHodnoty.EKFSumInitHodnota);
        }

        /// <summary>
        /// metóda vytvor vstup pre EKF do algoritmu
        /// </summary>
        /// <param name="indexNr">indexNajblizsiaRBF</param>
        /// <param name="vahaNr">vahy[indexNajblizsiaRBF]</param>
        /// <param name="stredNr">RbfJednotky[indexNajblizsiaRBF].stred</param>
        /// <param name="sirkaNr">RbfJednotky[indexNajblizsiaRBF].sirkaRbfJednotky</param>
        /// <param name="vystupNr">vystupNajblizsiaRBF</param>
        /// <param name="vzdialenostOdNr">vzdialenostOdNajblizsiaRBF</param>
        /// <param name="odchylkaSiete">aktuálna odchylka</param>
        /// <param name="vstupnyVzor">vstupný vzor</param>
        void EKF(int indexNr, List<double> vahaNr, List<double> stredNr, double sirkaNr, double vystupNr, double vzdialenostOdNr, List<double> odchylkaSiete, List<double> vstupnyVzor)
        {
            // One extended Kalman filter step on the nearest unit only. Its weights, center and
            // width are packed into m, and B and K are built from the current P. Then P and m are
            // updated and written back. K must be computed before P is replaced, because K uses
            // the P from the previous step. m must be unpacked in the same layout vytvorVektorM
            // packed it. P is a single z×z matrix shared by whichever unit is nearest in each
            // step.
            List<List<double>>  B, K;                   // pomocne matice
            List<double>        parametreVektorM =      vytvorVektorM (ref vahaNr, ref stredNr, ref sirkaNr);
            B =                                         vytvorGradientnuMaticuB(ref vstupnyVzor, ref vahaNr, ref stredNr, ref sirkaNr, ref vystupNr, ref vzdialenostOdNr);
            K =                                         spocitajKalmanovUzitkovyVektor(ref B);
            aktualizujKovariancnuMaticuP(ref K, ref B);
            // m(k) = m(k−1) + K·e, where e is desired minus computed output.
            parametreVektorM =                          aktualizujVektorParametrovM(ref parametreVektorM,ref K, ref odchylkaSiete);
            nastavHodnotyNrRBF(ref parametreVektorM, ref indexNr); 
        }

        /// <summary>
        /// metóda na vytvorenie vektora parametrov m_n uložených v r*(k-1)
        /// </summary>
        /// <param name="vahaNr"></param>
        /// <param name="stredNr"></param>
        /// <param name="sirkaNr"></param>
        /// <returns>Vektor parameter</returns>
        List<double> vytvorVektorM(ref List<double> vahaNr, ref List<double> stredNr, ref double sirkaNr)
        {
            // Layout is [weights (dimVystup) | center (dimVstup) | width]. Example: dimVystup 3
            // and dimVstup 2 give z = 6, the same value inicializujEKF sets. nastavHodnotyNrRBF
            // reads the vector back in this order.
            List<double> parametreVektorM = new List<double>();
            foreach (double s in vahaNr)
                parametreVektorM.Add(s);
            foreach (double s in stredNr)
                parametreVektorM.Add(s);
            parametreVektorM.Add(sirkaNr);
            z = parametreVektorM.Count;             // update rozmeru z
            
            return parametreVektorM;
        }

        /// <summary>
        /// metóda na vytvorenie gradienovej matice B
        /// </summary>
        /// <param name="vstupnyVzor"></param>
        /// <param name="vahaNr"></param>
        /// <param name="stredNr"></param>
        /// <param name="sirkaNr"></param>
        /// <param name="vystupNr"></param>
        /// <param name="vzdialenostOdNr"></param>
        /// <returns> return gradient matrix B
        /// − B (n_g, nn ) = [B1(n_g, nr ); B2 (n_g, nc ); B3 (n_g, 1)] </returns>
        List<List<double>> vytvorGradientnuMaticuB(ref List<double> vstupnyVzor, ref List<double> vahaNr, ref List<double> stredNr, ref double sirkaNr, ref double vystupNr, ref double vzdialenostOdNr)
        {
            // Partial derivatives of each network output with respect to the nearest unit's
            // parameters, for φ = exp(−d²/σ²). ∂y_i/∂w_i = φ (diagonal B1). ∂y_i/∂c = w_i·φ·2(x −
            // c)/σ² (row i of B2). ∂y_i/∂σ = w_i·φ·2d²/σ³ (B3). Rows are built per output and then
            // transposed, giving z×dimVystup.
            List<List<double>> B = new List<List<double>>();
            List<List<double>> B1 = vytvorDiagonalnuMaticu(ref dimVystup, vystupNr);
            List<double> B2_rozmerStr = rozdielVektorov(ref vstupnyVzor, ref stredNr);
            // Outer product of the weights and (x − c), scaled by 2φ/σ². Row i is w_i·2φ(x −
            // c)/σ², with dimVstup entries.
            List<List<double>> B2 = sucinMatic(ref vahaNr, ref B2_rozmerStr, 2 * vystupNr / Math.Pow(sirkaNr, 2));
            List<double> B3_rozmerStr = new List<double>();
            for (int i = 0; i < vahaNr.Count; i++)
                B3_rozmerStr.Add((vystupNr * 2 * vahaNr[i] * Math.Pow(vzdialenostOdNr, 2)) / (Math.Pow(sirkaNr, 3)));
            // spájanie matic do jednej je potrebné nájsť rozmer celej matice
            List<double> B_vektor_prechodny;
            for (int i = 0; i < dimVystup; i++)
            {
                B_vektor_prechodny = new List<double>();
                for (int j = 0; j < B1[i].Count; j++)
                    B_vektor_prechodny.Add(B1[i][j]);
                for (int j = 0; j < B2[i].Count; j++)
                    B_vektor_prechodny.Add(B2[i][j]);
                // Each row gets dimVystup + dimVstup + 1 entries, matching z.
                B_vektor_prechodny.Add(B3_rozmerStr[i]);
                B.Add(B_vektor_prechodny);
            }
            B = transponujMaticu(ref B);
            return B;

        }

        /// <summary>
        /// metóda vracia rozdiel vstupného vzoru a stredového vektora
        /// </summary>
        /// <param name="vstupnyVzor"></param>
        /// <param name="stredRBFVektor"></param>
        /// <returns></returns>
        List<double> rozdielVektorov(ref List<double> vstupnyVzor, ref List<double> stredRBFVektor)
        {
            List<double> rozdielVektorov_rozmerStr = new List<double>();
            for (int i = 0; i < stredRBFVektor.Count; i++)
                rozdielVektorov_rozmerStr.Add(vstupnyVzor[i] - stredRBFVektor[i]);
            return rozdielVektorov_rozmerStr;
        }

        /// <summary>
        /// Výpočet Kalmanovho uzitkového vektora
        /// </summary>
        /// <param name="B">Gradientná matica B</param>
        /// − compute Kalman gain matrix K
        /// K(k) =P(k-1) . B(k) . (R(k) + B(k)T . P(k-1) . B(k))-1 
        /// <returns>vypocitane K - Kalmanov uzitkovy vektor
        /// K(k) =P(k-1) . B(k) . (R(k) + B(k)T . P(k-1) . B(k))-1 </returns>
        List<List<double>> spocitajKalmanovUzitkovyVektor(ref List<List<double>> B)
        {
            // K = P·B·(R + Bᵀ·P·B)⁻¹. With z parameters, B is z×dimVystup, the bracket is
            // dimVystup×dimVystup and K is z×dimVystup. P·B is computed once and reused as the
            // left factor.
            List<List<double>> K;
            List<List<double>> internaMatica2 = sucinMatic(P,B);
            List<List<double>> internaMatica = sucinMatic(transponujMaticu(ref B) , internaMatica2);
            internaMatica = sucetMatic(ref R, ref internaMatica);
            internaMatica = inverznaMatica(ref internaMatica);      //inverzia matice voh
            K = sucinMatic(internaMatica2, internaMatica);
            
            return K;
        }

        /// <summary>
        /// − update covariance matrix P:
        /// ||P(k) = [I − K(k) . B(k)T ]. P(k −1) + q(k).I||
        /// </summary>
        /// <param name="K"></param>
        /// <param name="B"></param>
        void aktualizujKovariancnuMaticuP(ref List<List<double>> K, ref List<List<double>> B) 
        {
            // P(k) = (I − K·Bᵀ)·P(k−1) + q·I, using the P that K was built from.
            List<List<double>> internaMatica = sucinMatic(K, transponujMaticu(ref B));
            // The z×z identity must match P's size. This holds because vytvorVektorM sets z from
            // the same layout that inicializujEKF used.
            List<List<double>> diagonalnaMatica = vytvorDiagonalnuMaticu(ref z, 1);
            internaMatica = rozdielMatic(ref diagonalnaMatica, ref internaMatica);
            internaMatica = sucinMatic(internaMatica, P);
            diagonalnaMatica = vytvorDiagonalnuMaticu(ref z, q);
            internaMatica = sucetMatic(ref internaMatica, ref diagonalnaMatica);

            P = internaMatica;
        }

        /// <summary>
        /// − update parameter vektor m
        /// </summary>
        /// <param name="m">vstupný vektor M</param>
        /// <param name="K">Kalmanov uzitkovy vektor</param>
        /// <param name="odchylkaSiete">odchylka siete</param>
        /// <returns></returns>
        List<double> aktualizujVektorParametrovM(ref List<double> m, ref List<List<double>> K, ref List<double> odchylkaSiete)
        {
            List<double> vysledokParamVektorM = new List<double>();
            List<double> vyhodnoteniePozadovanehoVystupu = sucinMatic(ref K, ref odchylkaSiete);
            for (int i = 0; i < m.Count; i++)
                vysledokParamVektorM.Add(m[i] + vyhodnoteniePozadovanehoVystupu[i]);

            return vysledokParamVektorM;
        }

        /// <summary>
        /// Uloženie aktuálnych hodnôt pre dané RBF
        /// </summary>
        /// <param name="m">pole vektoru M</param>
        /// <param name="indexRBF">index RBF</param>
        void nastavHodnotyNrRBF(ref List<double> m, ref int indexRBF)
        {
            // Consumes m from the front. The weights are written into the existing row of vahy in
            // place, and the center is copied into a new list. The one element left is the width,
            // and the caller's m is left holding only that element.
            List<double> stred = new List<double>();
            for (int i = 0; i < dimVystup; i++)
            {
                vahy[indexRBF][i] = m[0]; 
                m.RemoveAt(0);
            }
            for (int i = 0; i < dimVstup; i++)
            {
                stred.Add(m[0]); 
                m.RemoveAt(0);
            }
            RBFJednotka jednotkaRBF = new RBFJednotka(stred, m[0]);
            RbfJednotky[indexRBF] = jednotkaRBF;
        }
        
        /// <summary>
        /// maticové metódy
        /// </summary>
        /// <param name="matica"></param>
        /// <returns></returns>
        List<List<double>> transponujMaticu(ref List<List<double>> matica)
        {
            // Needs at least one row, since the column count comes from row 0.
            List<List<double>> transponovanaMatica = new List<List<double>>();
            List<double> stlpec;
            for (int i = 0; i < matica[0].Count; i++)
            {
                stlpec = new List<double>();
                for (int j = 0; j < matica.Count; j++)
                    stlpec.Add(matica[j][i]);
                transponovanaMatica.Add(stlpec);
            }
            return transponovanaMatica;
        }
        // vytvorenie diagonálnej matice s nasobok na diagonale
        List<List<double>> vytvorDiagonalnuMaticu(ref int rozmer, double nasobok) 
        {
            List<List<double>> diagMatica = new List<List<double>>();
            List<double> vektor;
            for (int i = 0; i < rozmer; i++)
            {
                vektor = new List<double>();
                for (int j = 0; j < rozmer; j++)
                    if (i == j)
                        vektor.Add(nasobok);
                    else
                        vektor.Add(0);
                diagMatica.Add(vektor);
            }
            return diagMatica;
        }
        // vytvorenie matice súčin 2 matíc (iné rozmery)
        List<List<double>> sucinMatic(List<List<double>> A, List<List<double>> B)
        {
            // A's column count must equal B's row count. The result is A.Count × B[0].Count.
            List<List<double>> sucin = new List<List<double>>();
            List<double> riadok;
            double sucet = 0;
            for (int i = 0; i < A.Count; i++)
            {
                riadok = new List<double>();
                for (int j = 0; j < B[0].Count; j++)
                {
                    sucet = 0;
                    for(int k = 0; k < A[0].Count; k++)
                        sucet += A[i][k] * B[k][j];
                    riadok.Add(sucet);
                }
                sucin.Add(riadok);
            }
            return sucin;
        }
        // vektor v nasobok
        List<List<double>> sucinMatic(ref List<double> A, ref List<double> B, double nasobok)
        {
            // Outer product scaled by nasobok: result[i][j] = A[i]·B[j]·nasobok. Example: [1, 2]
            // and [3] with 2 give [[6], [12]].
            List<List<double>> sucin = new List<List<double>>();
            List<double> riadok;
            double sucet = 0;
            for (int i = 0; i < A.Count; i++)
            {
                riadok = new List<double>();
                for (int j = 0; j < B.Count; j++)
                {
                    sucet = A[i] * B[j] * nasobok;
                    riadok.Add(sucet);
                }
                sucin.Add(riadok);
            }
            return sucin;
        }
        // vektor
        List<double> sucinMatic(ref List<List<double>> An_rozmer, ref List<double> B1_rozmer)
        {
            // Matrix times vector. The vector's length sets how many columns of each row are used.
            List<double> sucin = new List<double>();
            double sucet;
            for (int i = 0; i < An_rozmer.Count; i++)
            {
                sucet = 0;
                for (int k = 0; k < B1_rozmer.Count; k++)
                    sucet += An_rozmer[i][k] * B1_rozmer[k];
                sucin.Add(sucet);
            }
            return sucin;
        }
        // odčítanie matíc
        List<List<double>> rozdielMatic(ref List<List<double>> A, ref List<List<double>> B)
        {
            // The size comes from A, so B must be at least as large.
            List<List<double>> rozdiel = new List<List<double>>();
            List<double> riadok;
            for (int i = 0; i < A.Count; i++)
            {
                riadok = new List<double>();
                for (int j = 0; j < A[0].Count; j++)
                    riadok.Add(A[i][j] - B[i][j]);
                rozdiel.Add(riadok);
            }
            return rozdiel;
        }
        // súčet matíc
        List<List<double>> sucetMatic(ref List<List<double>> A, ref List<List<double>> B)
        {
            // The size comes from A, so B must be at least as large.
            List<List<double>> sucet = new List<List<double>>();
            List<double> riadok;
            for (int i = 0; i < A.Count; i++)
            {
                riadok = new List<double>();
                for (int j = 0; j < A[0].Count; j++)
                    riadok.Add(A[i][j] + B[i][j]);
                sucet.Add(riadok);
            }
            return sucet;
        }
        // inverzná matica [A | I_nn ][I_n | gaussova elim
        List<List<double>> inverznaMatica(ref List<List<double>> m)
        {
            // Builds the n×2n matrix [m | I]. After elimination the right half holds the inverse.
            List<List<double>> rozsirenaMatica = new List<List<double>>();
            List<double> riadok;
            for (int i = 0; i < m.Count; i++)
            {
                riadok = new List<double>();
                for (int j = 0; j < m[i].Count; j++)
                    riadok.Add(m[i][j]);
                for (int j = 0; j < m[i].Count; j++)
                    if (j == i)
                        riadok.Add(1);
                    else
                        riadok.Add(0);
                rozsirenaMatica.Add(riadok);
            }
            rozsirenaMatica = gaussovaEliminacia(ref rozsirenaMatica);
            rozsirenaMatica = ziskajInverznuZRozsirenejMatice(ref rozsirenaMatica);
            return rozsirenaMatica;
        }
        // gaussova elim
        List<List<double>> gaussovaEliminacia(ref List<List<double>> m)
        {
            // Gauss–Jordan elimination on the augmented matrix [A | I], where n is half the column
            // count. Rows are combined by cross-multiplication, row_j = row_j·a_ii − row_i·a_ji,
            // so nothing is divided until the last pass. Example: [2,1|1,0],[4,3|0,1] gives row 2
            // = [0,2|−4,2]. The backward pass gives row 1 = [4,0|6,−2]. Scaling then yields
            // [1,0|1.5,−0.5],[0,1|−2,1], the inverse of [[2,1],[4,3]].
            double nasobok;
            int i = 0;
            while (i < m[0].Count / 2)
            {
                for (int j = i + 1; j < m.Count; j++)
                    if (m[j][i] != 0)
                    {
                        nasobok = m[j][i];
                        for (int k = 0; k < m[0].Count; k++)
                            m[j][k] = (m[j][k] * m[i][i]) - (m[i][k] * nasobok);
                    }
                i++;
            }
            // Backward pass. Each row clears its entries right of the diagonal in the left half,
            // using the rows below it. Taking j upward also clears entries that an earlier
            // combination pushed further right.
            i = 0;
            while (i < m.Count)
            {
                for (int j = i + 1; j < m[0].Count / 2; j++)
                    if(m[i][j] != 0)
                    {
                        nasobok = m[i][j];
                        for (int k = 0; k < m[0].Count; k++)
                            m[i][k] = (m[i][k] * m[j][j]) - (m[j][k] * nasobok);
                    }
                i++;
            }
            // Each row is divided by its diagonal value. Starting at k = j is enough because the
            // columns left of the diagonal are already zero.
            for (int j = 0; j < m.Count; j++)
                if (m[j][j] != 1)
                {
                    nasobok = m[j][j];
                    for (int k = j; k < m[0].Count; k++)
                        m[j][k] = m[j][k] / nasobok;
                }
            return m;
        }
        // získanie inverznej
        List<List<double>> ziskajInverznuZRozsirenejMatice(ref List<List<double>> m)
        {
            List<List<double>> inverzna = new List<List<double>>();
            List<double> riadok;
            for (int i = 0; i < m.Count; i++)
            {
                riadok = new List<double>();
                // Copies columns n..2n−1, which after elimination hold the inverse.
                for (int j = m[0].Count / 2; j < m[0].Count; j++)
                    riadok.Add(m[i][j]);
                inverzna.Add(riadok);
            }
            return inverzna;
        }
    }
}
