/*
 * Two small value types with public fields. errorKMeans holds an error value together with a
 * cluster count and an angle. RBFJednotka holds a centre vector and a width.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Klastrovanie_WPF
{
    public struct errorKMeans
    {
        public double error;
        public int pocetKlastrov;
        public double uhol;

        public errorKMeans(double err, int pocKlastrov, double uhl)
        {
            error = err;
            pocetKlastrov = pocKlastrov;
            uhol = uhl;
        }

    }
    //struktura ktora sa bude pouzivat pri vytvarani RBF jednotky v emran
    public struct RBFJednotka
    { 
        /// <summary>
        /// The list is a reference type, so copying the struct shares one centre list rather than
        /// duplicating it.
        /// </summary>
        public List<double> stred;
        public double sirkaRbfJednotky;

        public RBFJednotka(List<double> str, double sirka)
        {
            stred = str;
            sirkaRbfJednotky = sirka;
        }

    }
}
