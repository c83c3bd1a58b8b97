/*
 * Holds the program's shared state as static fields: loaded input and output data with their
 * transformed copies and min-max values, the model each method saves, and the settings that
 * windows and methods read and write. The values live for the whole process and any code can
 * change them, so each reader sees whatever was stored last. Saving a model sets its list together
 * with its flag and nacitanyModel, as KohonenMap does.
 */
using System.Collections.Generic;

namespace Klastrovanie_WPF
{
    public abstract class vstupneHodnoty
    {
        /// <summary>
        /// KohonenMap's text listing looks names up by each vector's index in its transformed input
        /// list, so this order must match that list.
        /// </summary>
        public static List<string> nazvyVstupVektory;
        /// <summary>
        /// Raw data, its transformed copy and the per-dimension minMax values are kept as three
        /// parallel fields; the vystup fields below mirror them.
        /// </summary>
        public static List<List<double>> vstupData;
        public static List<List<double>> vstupDataTransform;
        public static List<minMax> vstupMinMaxHodnoty;

        public static List<List<double>> vystupData;
        public static List<List<double>> vystupDataTransform;
        public static List<minMax> vystupMinMaxHodnoty;
        
        //nacitane modely
        //dostanu nejake hodnoty len ked pride k ich zapisaniu, ked sa musi ulozit vypocitany model
        public static List<List<double>> KMeansModel;
        public static List<List<double>> FCMModel;
        /// <summary>
        /// Holds a reference to a trained map's weight list, one row per neuron at
        /// row*width+column. It has no initializer, so it stays null until a map is saved;
        /// pouziNaucenyModel reads it back.
        /// </summary>
        public static List<List<double>> KohonenModel;
        public static List<List<double>> RastMriezkaModel;
        public static List<List<double>> NeurPlynModel;
        public static List<RBFJednotka> RBFModelRBFJednotky;
        public static List<List<double>> RBFModelVahy;

        public static List<RBFJednotka> GAPModelRBFJednotky;
        public static List<List<double>> GAPModelVahy;

        public static List<RBFJednotka> RANEKFModelRBFJednotky;
        public static List<List<double>> RANEKFModelVahy;

        public static List<RBFJednotka> EMRANModelRBFJednotky;
        public static List<List<double>> EMRANModelVahy;

        //podformulare
        public vstupForm vF;
        
        //nastavenia do neurciteho stavu        
        //vygenerovanie dat
        public static int DimenziaVstupov = 2;
        public static int MinHodnotaVstupov = 1;
        public static int MaxHodnotaVstupov = 100;

        public static int PocetOblastiRovnomRozdel = 2;
        public static int PocetVstupRovnomRozdel = 30;
        public static int RozptylRovnomRozdel = 10;

        public static int PocetOblastiNormRozdel = 2;
        public static int PocetVstupNormRozdel = 20;
        public static double RozptylNormRozdel = 1.0;

        //confirm, overenie, že nie je načítaný model
        public static bool nacitanyModel = false;

        //nastavenia metod
        //shlukovanie
        //kmeans
        public static int KmeansPocetKlastrov = 3;
        /// <summary>
        /// KmeansPocetKlastrov above is also the cluster count KohonenMap uses when it groups
        /// neurons for its text listing.
        /// </summary>
        public static int KmeansPocetMinKlastrov = 2;
        public static int KmeansPocetMaxKlastrov = 7;
        public static bool KmeansOptPocetKlastrovCheckbox = false;
        public static bool KmeansNacitanyModel = false;

        //FCM
        public static int FCMPocetKlastrov = 3;
        /// <summary>
        /// These defaults match the fallbacks in the FCM window: count 3, range 2–7, fuzzy
        /// parameter 1.5 within (1, 3], and criterion 0.1 within (0, 1].
        /// </summary>
        public static int FCMPocetMinKlastrov = 2;
        public static int FCMPocetMaxKlastrov = 7;
        public static bool FCMOptPocetKlastrovCheckbox = false;
        public static double FCMFuzzyParameter = 1.5;
        public static double FCMUkoncovacieKriterium = 0.1;
        /// <summary>
        /// True checks EntropClenskejFunkcieRadioButton in the FCM window; false checks
        /// WindhamProporcnyIndexRadioButton.
        /// </summary>
        public static bool FCMEntropiaClenskejFunkcie = true;
        public static bool FCMNacitanyModel = false;

        //Kohonenova mriezka
        public static int KohonenSirkaMriezky = 5;
        /// <summary>
        /// These defaults equal the Kohonen window's fallbacks: width and height 1–25, else 5;
        /// iterations 1–100000, else 5000.
        /// </summary>
        public static int KohonenVyskaMriezky = 5;
        public static int KohonenPocetIteracii = 5000;
        /// <summary>
        /// Set by KohonenMap when it saves a model, together with nacitanyModel.
        /// </summary>
        public static bool KohonenNacitanyModel = false;

        //neuronove siete
        //rastuca mriezka
        public static int RastMriezMaxPocetNeuron = 50;
        public static int RastMriezLamdaR = 30;
        public static double RastMriezParUcenia = 0.05;
        public static double RastMriezSirkaGauss = 0.9;
        public static bool RastMriezkaNacitanyModel = false;
        public static int RastMriezkaModelSirka = 2;
        public static int RastMriezkaModelVyska = 2;

        //neuronovy plyn
        public static int NeurPlynMaxPocetNeuron = 50;
        public static double NeurPlynParUceniaVN = 0.2;
        public static double NeurPlynParUceniaSN = 0.005;
        public static int NeurPlynLamda = 100;
        public static int NeurPlynMaxVek = 50;
        public static bool NeurPlynNacitanyModel = false;

        //RBF 
        public static int RBFPocetRBFJednotiek = 3;
        public static bool RBFKmeansRBFjednotky = true;
        public static int RBFPocetIteraciiKohonMapa = 1000;
        public static int RBFPocetIteraciiSpatneSireni = 1000;
        public static double RBFParUcenia = 0.3;
        public static double RBFParMoment = 0.1;
        public static bool RBFNacitanyModel = false;

        //GAP
        public static int GAPPocetCyklov = 1;
        public static double GAPPresnostSiete = 0.001;
        public static double GAPMinVzdialenost = 0.05;
        public static double GAPMaxVzdialenost = 0.2;
        public static double GAPZoslabKonstanta = 0.999;
        public static double GAPPrekryvanieRBFJednotiek = 0.1;
        public static bool GAPNacitanyModel = false;

        //RAN-EKF
        public static int RANEKFPocetCyklov = 1;
        public static double RANEKFPresnostSiete = 0.001;
        public static double RANEKFMinVzdialenost = 0.05;
        public static double RANEKFMaxVzdialenost = 0.2;
        public static double RANEKFZoslabKonstanta = 0.999;
        public static double RANEKFPrekryvanieRBFJednotiek = 0.1;
        public static bool RANEKFNacitanyModel = false;

        //EMRAN
        public static int EMRANPocetCyklov = 1;
        public static double EMRANPresnostSiete = 0.001;
        public static double EMRANMinVzdialenost = 0.05;
        public static double EMRANMaxVzdialenost = 0.2;
        public static double EMRANZoslabKonstanta = 0.999;
        public static double EMRANPrekryvanieRBFJednotiek = 0.1;
        public static int EMRANPosuvneOknoM = 40;
        public static double EMRANErms = 0.01;
        public static int EMRANPosuvneOknoN = 40;
        public static double EMRANDelta = 0.01;
        public static bool EMRANNacitanyModel = false;

            //pomocne paramatre
        public static double EKFKovariancnaInitHodnota = 0.9;
        public static double EKFSumInitHodnota = 0.5;
        public static double EKFNahodnyKrok = 0.00001;

        //doplnkove nastavenia
        public static bool TextVypisVysledkov = false;
        /// <summary>
        /// When true, KohonenMap also opens the text window that lists inputs by neuron cluster.
        /// </summary>
        public static bool TextVypisVysledkovCheckbox = false;
    }
}
