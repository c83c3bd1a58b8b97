using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Growing neural gas. hrany, pocetHran, error and vahy are index-aligned per neuron and must
    /// always be grown or shrunk together.
    /// </summary>
    class KM_NeuronovyPlyn : SOM
    {
        private List<double> error; //chyba neurónu -> indexuje sa tak ako neuróny vo vahy
        private double parUcVN = 0; //vstupná učiaca konštanta
        private double parUcSN = 0; //sekundárna učiaca konštanta
        private double alfa;        //operátor utlmenia chyby neurónu, ktorý následne vkladá nový neurón
        private double beta;        //operátor utlmenia chyby ostattných neurónov. prevádzka sa pri každej iterácii
        private double lambda;      //operátor, ktorý vymedzuje ako často sa vkladá nový neurón
        private double maxVek;  //maximálna vekmi, ktorú môže mať hrana - staré hrany sa postupne mažú
        private int pocetNeuronov;
        private int maxPocetNeuronov;
        /// <summary>
        /// A value of -1 means there is no edge; 0 or more is the age of the edge. The matrix is
        /// kept symmetric, and its diagonal stays -1.
        /// </summary>
        List<List<int>> hrany; //hrana medzi neurónmi; áno alebo nie. - na spojenie klastrov s externými neurónmi
        /// <summary>
        /// Number of live edges per neuron; the removal check in aktualizujHrany compares it
        /// against -1.
        /// </summary>
        List<int> pocetHran; // pocet hran medzi neuronmi
        public List<List<double>> vstupPovodny;
        List<List<double>> vstupTrans;
        List<minMax> minMaxHodnoty; //uchováva si minimálne a maximálne hodnoty pre každý atribút prvkov - potrebný pre retransformáciu
        int dim; //dimenzie zadania - pri pohľade iba na 2 dimenzie sa vykreslia aj jednotlivé hrany

        /// <summary>
        /// Inicializačný konštruktor znázorňujúci atribúty neurónového plynu
        /// </summary>
        public KM_NeuronovyPlyn(List<List<double>> vst, List<List<double>> vstTrans, List<minMax> mnMxHodnoty, int maxPocNeur)
            : base(vstTrans, sir: 2, vys: 1)
        {
            // sir 2 and vys 1 match the two starting neurons in pocetNeuronov; edges and errors
            // below are sized to that count.
            this.parUcVN = vstupneHodnoty.NeurPlynParUceniaVN;
            this.parUcSN = vstupneHodnoty.NeurPlynParUceniaSN;
            alfa = 0.5; //polovica hodnoty chyby najvzdialenejšieho neurónu sa distribuuje do okolitých
            beta = 0.995;
            lambda = vstupneHodnoty.NeurPlynLamda; //každých x iterácii sa vkladajú nové neuróny;
            maxVek = vstupneHodnoty.NeurPlynMaxVek;  
            pocetNeuronov = 2;
            maxPocetNeuronov = maxPocNeur;
            vstupPovodny = vst; //vstupy v ich povodnom zadani
            vstupTrans = vstTrans; //vstupy, ktore su naskalovane
            minMaxHodnoty = mnMxHodnoty;
            dim = vstupTrans[0].Count;  
            error = new List<double>();
            pocetHran = new List<int>();
            hrany = new List<List<int>>(); //matica hrán

            //na začiatku máme 2 neuróny, ktoré medzi sebou nie sú spojené
            for (int i = 0; i < pocetNeuronov; i++)
            {
                hrany.Add(new List<int>());
                for (int j = 0; j < pocetNeuronov; j++)
                    hrany[ i ].Add( -1 );//neuroni nie su spojene, -1 reprezentuje nezspojny neuron

                error.Add(0); //vynulovane
                pocetHran.Add(0); //kedže dva vytvorené neuroni nemajú hranu, tak nie sú vlastne spojené.
            }
        }

        /// <summary>
        /// Training has no iteration cap and stops only once pocetNeuronov reaches
        /// maxPocetNeuronov. With maxPocNeur of 2 or less, the loop body never runs.
        /// </summary>
        public void uciaciProces(bool zobrazVysledok)
        {
            VysledokForm vysledokForm;

            int iteracia = 0;

            while (pocetNeuronov < maxPocetNeuronov)
            {
                iteracia++;
                List<double> vektor = nahodneVyberVektor(); //vyberie sa nahodny vektor, 
                int prvyNajblizNeuron, druhyNajblizNeuron;
                urcDvaNajblizsieNeurony(vektor, out prvyNajblizNeuron, out druhyNajblizNeuron); 
                zvysVekHranam(prvyNajblizNeuron);
                // The error is taken before aktualizujVahy moves the winner, so it measures the
                // distance before the move.
                urcLokalnuChybu(prvyNajblizNeuron, vektor);
                // This runs before aktualizujHrany, so the second nearest neuron is moved here
                // only if it was already connected to the winner.
                aktualizujVahy(prvyNajblizNeuron, druhyNajblizNeuron, vektor);

                aktualizujHrany(prvyNajblizNeuron, druhyNajblizNeuron); //vytvori novu hranu medzi neuronmi a stare necinne hrany (ktorym je vek vacsi ako maxVek)
                //ich zabudne.
                if (iteracia % lambda == 0)
                {
                    // lambda must be positive. Because the modulo is computed on a double, a
                    // lambda of 0 gives NaN, no neuron is ever added, and the while condition is
                    // never met.
                    pridajNeuron();
                }
                aktualizujLokalneChyby();
            }

            this.ulozNeurPlynModel(ref vahy);
            // urcNajblizsiNeuron below depends on sirka for the index conversion, so it is set
            // before the text output.
            sirka = vahy.Count; //plyn je jeden riadok (vyska 1) so vsetkymi neuronmi - pre urcNajblizsiNeuron v textovom vypise

            if (zobrazVysledok)
            {
                if (dim == 2)
                {
                    vysledokForm = new VysledokForm();
                    vysledokForm.Title = "Model neurónových plynov";
                    zobrazGraf(vysledokForm, 0);
                }

                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    //tu budem triediť prvy vstup do predom určeného klastra
                    VysledokText vypis = new VysledokText();
                    vypis.Title = "Model neurónových plynov - textový výpis";

                    List<minMax> minMaxVektore;

                    // The neurons themselves are rescaled and clustered by Kmeans; inputs are then
                    // assigned through their nearest neuron.
                    List<List<double>> vstupyTransformovane = this.transformujData(vahy, out minMaxVektore);  //tranformacia - vrate matcu vstupov po novej transformácii a minima a maximá
                    //transformacia sa realizuje kvôli tomu, aby sa vyrovnal rozptýl hodnôt jednotlivých atribútov
                    Kmeans kmeans = new Kmeans(vahy, vstupyTransformovane, minMaxVektore);
                    kmeans.ucenie(vstupneHodnoty.KmeansPocetKlastrov, false, false);

                    List<List<int>> zoznamKlastre;
                    kmeans.vratZoznamKlastre(out zoznamKlastre); //získam zoznam klastrov, v ktorých sa nachádzajú neuróny

                    //najdi najblizsi vektor neuronu ku vsetkym vstupom. zisti v ktorom klastry sa ten neuron nachadza a vymapuj ho naspat ku vstupu.
                    List<List<int>> vystupneKlastre = new List<List<int>>();

                    //kolko klastrov ide urobit v textovom vypisi, zadane na zaciatku
                    for (int i = 0; i < zoznamKlastre.Count; i++) //ma velkost podla poctu klastrov
                        vystupneKlastre.Add(new List<int>());

                    for (int i = 0; i < vstupTrans.Count; i++)
                    {
                        int[] najblizNeuron = urcNajblizsiNeuron(vstupTrans[i]); //kazdemu i-temu vstupu najdi najblizsi neuron
                        // Since the gas is a single row, row*sirka+column equals the neuron's
                        // index in vahy, which is what the Kmeans cluster lists contain.
                        int neur1dim = najblizNeuron[0] * this.sirka + najblizNeuron[1]; //prevod z 2-rozmerného úložiska do lineárneho
                        bool koniecVyhladavaniaKlastra = false;
                        
                        //mame vstup - hladam v ktorom klastri zo vstupnych klastrov. ocividne mame pre kazdy vstup nejaký najblizsi neuron a hladam 
                        //v ktorom klastri sa najblizsi neuron nachadza/ je dominantný.
                        for (int k = 0; k < zoznamKlastre.Count; k++)
                        {
                            // An input whose nearest neuron appears in no cluster list is left out
                            // of the output.
                            if (koniecVyhladavaniaKlastra)
                                break;

                            for (int l = 0; l < zoznamKlastre[k].Count; l++)
                            {
                                if (neur1dim == zoznamKlastre[k][l])
                                {
                                    vystupneKlastre[k].Add(i); //najde sa klaster, vstup sa do neho zaradi a hladanie konci
                                    koniecVyhladavaniaKlastra = true;
                                    break;
                                }
                            }
                        }
                    }

                    //vypisanie klastrov do text boxu a následné zobrazenie na obrazovke
                    string vypisKlastra = " ";
                    for (int i = 0; i < vystupneKlastre.Count; i++)
                    {
                        vypisKlastra += (i + 1).ToString() + ". klaster\n";
                        for (int j = 0; j < vystupneKlastre[i].Count; j++) //vystupne klastre je list listov
                            vypisKlastra += vstupneHodnoty.nazvyVstupVektory[vystupneKlastre[i][j]] + ", ";
                        vypisKlastra += "\n\n";
                    }

                    vypis.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    vypis.vysledokTextBox.Text = vypisKlastra;
                    vypis.Show();
                }

            }



        }

        /// <summary>
        /// Metóda ktorá vyberá dva najbližšie neuróny k vektoru z matice vstupov
        /// </summary>
        /// <param name="vektor"> Vstupný vektor, ktorý je hľadaný</param>
        /// <param name="prvyNajblizNeuron"> Najbližší neurón</param>
        /// <param name="druhyNajblizNeuron"> Druhý najbližší neurón</param>
        private void urcDvaNajblizsieNeurony(List<double> vektor, out int prvyNajblizNeuron, out int druhyNajblizNeuron)
        {
            // Both results differ whenever there are at least two neurons. On equal distances, the
            // earlier index stays the nearest.
            double najblizVzdial = double.MaxValue;
            double dalsiaNajblizVzdial = double.MaxValue;

            prvyNajblizNeuron = 0;
            druhyNajblizNeuron = 0;

            //nájde najbižší neurón k vektoru a hodnotu jeho vzdialenosti uloží do premennej najblizVzdial.
            for (int i = 0; i < pocetNeuronov; i++)
            {

                double pom = vzdialenostVektorov(vektor, vahy[i]);

                //najde dva neurony, najblizsi pre dany vektor
                if (najblizVzdial > pom) //aktualizuje najblizsi a druhy najblizsi neuron na zaklade vzdialenosti initeravneho vektora od vektora vstupu
                {
                    druhyNajblizNeuron = prvyNajblizNeuron; //old
                    dalsiaNajblizVzdial = najblizVzdial;
                    najblizVzdial = pom;
                    prvyNajblizNeuron = i;
                }
                else if (dalsiaNajblizVzdial > pom) //neuron sa nenastavil ako najblizsi, ale je blizsi od kandidata na druhy najblizsi neuron
                {

                    dalsiaNajblizVzdial = pom;
                    druhyNajblizNeuron = i;
                }
            }
        }

        /// <summary>
        /// Zvýši vek hranám, ktoré vychádzajú z daného neurónu.
        /// </summary>
        /// <param name="neuron"> Neurón, ktorého hrany sa menia</param>
        private void zvysVekHranam(int neuron)
        {
            // Both directions are incremented so that hrany stays symmetric.
            for (int i = 0; i < pocetNeuronov; i++) //zvisli vek hranám, ktoré sú spojené s daným neurónom
            {
                if (hrany[neuron][i] != -1) //prechádza stĺpec s matice pripojených hrán
                {
                    hrany[neuron][i]++;
                    hrany[i][neuron]++;
                }
            }
        }

        /// <summary>
        /// Metóda na výpočet lokálnej chyby vybraného vektora
        /// </summary>
        /// <param name="prvyNajblizNeuron"></param>
        /// <param name="vektor"></param>
        private void urcLokalnuChybu(int prvyNajblizNeuron, List<double> vektor)
        {
            error[prvyNajblizNeuron] += vzdialenostVektorov(vahy[prvyNajblizNeuron], vektor);
        }

        private void aktualizujVahy(int prvyNajblizNeuron, int druhyNajblizNeuron, List<double> vektor)
        {
            // The winner moves by the fraction parUcVN toward the input. For example, with 0.2, a
            // weight of 1 and an input of 2, it becomes 1.2.
            for (int i = 0; i < vektor.Count; i++)
                vahy[prvyNajblizNeuron][i] += parUcVN * (vektor[i] - vahy[prvyNajblizNeuron][i]);

            //pohybuje len neurónmi, ktoré sú spojené s najbližším neurónom, a len tie, ktoré sú aktívne...
            for (int i = 0; i < pocetNeuronov; i++)
            {
                // Because the diagonal of hrany is -1, the winner is not moved a second time here.
                if (hrany[prvyNajblizNeuron][i] != -1) //nezdielaj najblizsiemu neuronu rovnakú zmenu ako vstupnemu - on ju uz urobil pred chvilou
                    for (int j = 0; j < vektor.Count; j++)
                        vahy[i][j] += parUcSN * (vektor[j] - vahy[i][j]);
            }
        }

        private void aktualizujHrany(int prvyNajblizNeuron, int druhyNajblizNeuron)
        {
            // An existing edge between the two winners has its age reset to 0. A new edge raises
            // both neurons' edge counts.
            if (hrany[prvyNajblizNeuron][druhyNajblizNeuron] != -1) //obaja sú spojení - resetuj čítač cyklov hrany
            {
                hrany[prvyNajblizNeuron][druhyNajblizNeuron] = 0;
                hrany[druhyNajblizNeuron][prvyNajblizNeuron] = 0;

            }
            else //najbližší neurón a druhý bližší nie sú spojené, takže ich spoj...
            {
                hrany[prvyNajblizNeuron][druhyNajblizNeuron] = 0;
                pocetHran[prvyNajblizNeuron]++;
                hrany[druhyNajblizNeuron][prvyNajblizNeuron] = 0;
                pocetHran[druhyNajblizNeuron]++;
            }

            //niektoré hrany sú staré, preto ich budeme mazať....
            for (int i = 0; i < pocetNeuronov; i++)
            {
                for (int j = 0; j < pocetNeuronov; j++)
                {
                    // The edge is cleared in both directions at once, so when the loop reaches the
                    // mirrored cell it is already -1 and each endpoint loses only one from its
                    // count.
                    if (hrany[i][j] > maxVek) //zmaž alebo deaktivuj hranu - prestala byt prakticky potrebna
                    {
                        hrany[i][j] = -1;
                        pocetHran[i]--;
                        hrany[j][i] = -1;
                        pocetHran[j]--;
                    }
                }
            }

            //ak sa nejaký neurón odpojí, tak zmaž aj jeho....
            for (int i = 0; i < pocetNeuronov; ++i)
            {
                if (pocetHran[i] == -1)
                {
                    // The column is removed from every row before the row itself, so hrany stays
                    // square and aligned with vahy, pocetHran and error.
                    for (int j = 0; j < pocetNeuronov; ++j)
                        hrany[j].RemoveAt(i); //zmažeme stĺpec-riadok
                    hrany.RemoveAt(i);
                    vahy.RemoveAt(i);
                    pocetHran.RemoveAt(i);
                    error.RemoveAt(i);
                    pocetNeuronov--;
                }
            }
        }

        private void pridajNeuron()
        {
            int neuron1, neuron2;

            najdiNeuronyKamVkladat(out neuron1, out neuron2);
            vlozNeuron(neuron1, neuron2);
            // Incremented only after vlozNeuron, which relies on pocetNeuronov still holding the
            // old count.
            pocetNeuronov++;

        }

        /// <summary>
        /// Metóda zistí v ktorých dvoch neurónoch je najväčšia chyba, čím určí, kde je treba vložiť nový neurón.
        /// </summary>
        private void najdiNeuronyKamVkladat(out int q, out int f)
        {
            // q is the first neuron with the highest accumulated error; exact equality works
            // because the value comes from the same list.
            double maxChyba = error.Max(); //najvacsi
            q = 0;
            while (maxChyba != error[q]) //find the index of this error
                q++;

            double maxChybaSuseda = double.MinValue;
            f = 0;
            // f is q's connected neighbour with the highest error. If q has no edges, f stays 0.
            for (int i = 0; i < pocetNeuronov; i++)
                if (hrany[q][i] != -1) //if they are indeed attached
                    if (error[i] > maxChybaSuseda)
                    {
                        maxChybaSuseda = error[i];
                        f = i;
                    }

        }

        /// <summary>
        /// kód na vloženie jedného z novo vytvorených neurónov
        /// </summary>
        private void vlozNeuron(int q, int f)
        {
            //priemer z dvoch najbližších neurónov daného vektora ....
            List<double> vahyNoveho = new List<double>();
            // The new neuron sits at the midpoint of q and f. For example, (0,0) and (2,4) give
            // (1,2).
            for (int i = 0; i < dim; i++)
                vahyNoveho.Add((vahy[q][i] + vahy[f][i]) / 2);

            vahy.Add(vahyNoveho);

            //vloženie hrán novovytvorenému neurónu, z jedného neurónu spojí svoju hranu do novovytvoreného, 
            //tak isto spojí ich okolí do daného novovytvoreného..
            List<int> hranyNoveho = new List<int>();
            // A column is added to every existing row before the new row is appended, so the
            // matrix grows from n×n to (n+1)×(n+1).
            for (int i = 0; i < pocetNeuronov; i++)
                if (i == q || i == f)
                {
                    hrany[i].Add(0); //a spojí ich s novovytvoreným neurónom
                    pocetHran[i]++;
                    hranyNoveho.Add(0);
                }
                else
                {
                    hrany[i].Add(-1); //-1 - neaktivna hrana
                    hranyNoveho.Add(-1);
                }

            hranyNoveho.Add(-1); //novy neuron nie je spojeny sam so sebou
            hrany.Add(hranyNoveho);

            // The new neuron starts with the two edges to q and f.
            pocetHran.Add(2);

            //následne sa zmažme spojenie medzi nedávne najbližšie dva body.
            hrany[q][f] = -1; pocetHran[q]--;
            hrany[f][q] = -1; pocetHran[f]--;

            //Utlmíme chyby pre oba uzly náležiace do najvzdialenejších sietí a inicializujeme chybu novovytvoreného neurónu
            // na takú utlmenú hodnotu aby boli spokojný
            error[q] = alfa * error[q];
            error[f] = alfa * error[f]; 

            error.Add(error[q]);

        }

        /// <summary>
        /// Zníženie chyb neurónov
        /// </summary>
        private void aktualizujLokalneChyby()
        {
            // Called every iteration. With beta of 0.995, an error shrinks to about 0.606 of its
            // value after 100 iterations.
            for (int i = 0; i < error.Count; i++)
                error[i] = beta * error[i];
        }

        /// <summary>
        /// Trasformácia neurónu do póvodného zadania dát pomocou minimálnych a maximálnych hodnôt jednotlivých atribútov
        /// </summary>
        public List<double> retransformacia(List<double> vektor)
        {
            List<double> vystupne = new List<double>();
            for (int i = 0; i < vektor.Count; i++)
            {
                //hodnota sa vynasobi rozptylom medzi max a min a pripocita sa min
                if (minMaxHodnoty.Count != 0)
                    if (minMaxHodnoty[i].max == minMaxHodnoty[i].min) //ak sa tam nachadza poprípade 0 a 0
                        vystupne.Add(vektor[i] * minMaxHodnoty[i].max);
                    else
                        vystupne.Add((vektor[i]) * (minMaxHodnoty[i].max - minMaxHodnoty[i].min) + minMaxHodnoty[i].min);
                else
                    return vektor;
            }

            return vystupne;
        }

        /// <summary>
        /// Graf: vstupne body, neurony a hrany medzi nimi (pre 2-rozmerne data)
        /// </summary>
        private void zobrazGraf(VysledokForm vysledokForm, int typGrafu)
        {
            // Neurons are converted back to original coordinates so they overlay vstupPovodny.
            List<List<double>> neurony = vahy.Select(v => retransformacia(v)).ToList();
            vykreslenieGrafu.pridajBody(vysledokForm.plotter, vstupPovodny, System.Windows.Media.Colors.Gray, 4);
            for (int i = 0; i < hrany.Count; i++)
                for (int j = i + 1; j < hrany[i].Count; j++)
                    if (hrany[i][j] != -1)
                        vykreslenieGrafu.pridajUsecku(vysledokForm.plotter, neurony[i], neurony[j]);
            vykreslenieGrafu.pridajBody(vysledokForm.plotter, neurony, System.Windows.Media.Colors.Red, 7);
            vysledokForm.Show();
        }

        #region metódy pre prácu s natrénovaným modelom

        /// <summary>
        /// The list is stored by reference, so pouziNaucenyModel works on the same object.
        /// </summary>
        private void ulozNeurPlynModel(ref List<List<double>> vahy)
        {
            if (vahy != null)
            {
                vstupneHodnoty.NeurPlynModel = vahy;
                vstupneHodnoty.NeurPlynNacitanyModel = true;
                vstupneHodnoty.nacitanyModel = true;
            }
        }

        /// <summary>
        /// Only the weights are restored; edges drawn by zobrazGraf come from this instance's
        /// hrany.
        /// </summary>
        public void pouziNaucenyModel(bool zobrazVysledok)
        {
            this.vahy = vstupneHodnoty.NeurPlynModel;
            sirka = vahy.Count; //plyn je jeden riadok (vyska 1) so vsetkymi neuronmi - pre urcNajblizsiNeuron v textovom vypise
            if (zobrazVysledok)
            {
                if (dim == 2)
                {
                    VysledokForm vysledokForm = new VysledokForm();
                    vysledokForm.Title = "Model neurónových plynov";
                    zobrazGraf(vysledokForm, 0);
                }

                if (vstupneHodnoty.TextVypisVysledkovCheckbox)
                {
                    VysledokText vypis = new VysledokText();
                    vypis.Title = "Model neurónových plynov - textový výpis";

                    List<minMax> minMaxVektore;

                    List<List<double>> vstupyTransformovane = this.transformujData(vahy, out minMaxVektore);  //tranformacia - vrate matcu vstupov po novej transformácii a minima a maximá
                    //transformacia sa realizuje kvôli tomu, aby sa vyrovnal rozptýl hodnôt jednotlivých atribútov

                    Kmeans kmeans = new Kmeans(vahy, vstupyTransformovane, minMaxVektore);
                    kmeans.ucenie(vstupneHodnoty.KmeansPocetKlastrov, false, false);

                    List<List<int>> zoznamKlastre;
                    kmeans.vratZoznamKlastre(out zoznamKlastre); //získam zoznam klastrov, v ktorých sa nachádzajú neuróny

                    //najdi najblizsi vektor neuronu ku vsetkym vstupom. zisti v ktorom klastry sa ten neuron nachadza a vymapuj ho naspat ku vstupu.
                    List<List<int>> vystupneKlastre = new List<List<int>>();

                    //kolko klastrov ide urobit v textovom vypisi, zadane na zaciatku
                    for (int i = 0; i < zoznamKlastre.Count; i++) //ma velkost podla poctu klastrov
                        vystupneKlastre.Add(new List<int>());

                    for (int i = 0; i < vstupTrans.Count; i++)
                    {
                        //najdi najblizsi vektor neuronu ku vsetkym vstupom. zisti v ktorom klastry sa ten neuron nachadza a vymapuj ho naspat ku vstupu.
                        int[] najblizNeuron = urcNajblizsiNeuron(vstupTrans[i]); //kazdemu i-temu vstupu najdi najblizsi neuron
                        int neur1dim = najblizNeuron[0] * this.sirka + najblizNeuron[1]; //z 2-dim neurónu na posledný 1-rozmerný
                        bool koniecVyhladavaniaKlastra = false;

                        for (int k = 0; k < zoznamKlastre.Count; k++)
                        {
                            if (koniecVyhladavaniaKlastra)
                                break;

                            for (int l = 0; l < zoznamKlastre[k].Count; l++)
                            {
                                if (neur1dim == zoznamKlastre[k][l])
                                {
                                    vystupneKlastre[k].Add(i); //najde sa klaster, vstup sa do neho zaradi a hladanie konci
                                    koniecVyhladavaniaKlastra = true;
                                    break;
                                }
                            }
                        }
                    }

                    //vypisanie klastrov do text boxu a následné zobrazenie na obrazovke
                    string vypisKlastra = " ";
                    for (int i = 0; i < vystupneKlastre.Count; i++)
                    {
                        vypisKlastra += (i + 1).ToString() + ". klaster\n";
                        for (int j = 0; j < vystupneKlastre[i].Count; j++) //vystupne klastre je list listov
                            vypisKlastra += vstupneHodnoty.nazvyVstupVektory[vystupneKlastre[i][j]] + ", ";
                        vypisKlastra += "\n\n";
                    }

                    vypis.vysledokTextBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    vypis.vysledokTextBox.Text = vypisKlastra;
                    vypis.Show();
                }


            }

        }

        #endregion
    }
}
