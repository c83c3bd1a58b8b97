/*
 * Trains the adaptive-topology RBF network on generated two-group data with each of its three
 * learning procedures (RANEKF, EMRAN, GAP) and checks the model each one stores in the static
 * vstupneHodnoty fields. Other tests reach private members by reflection: they fill the EMRAN need
 * windows by hand to check pruning, and they compare the RBF activation and the EKF gradient
 * matrix with a closed formula and with finite differences. Every test first calls vytvorSiet,
 * which writes the shared static input and output fields before it builds the network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Klastrovanie_WPF;
using Xunit;

// vstupneHodnoty su staticke: testy nebezia paralelne
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Klastrovanie_WPF.Tests
{
    public class RBFAdaptTopologiaTests
    {
        // dve vzdialene skupiny 2-D vstupov s vystupmi 1 0 a 0 1, pripravene ako v MainWindow.RANEKFButton_Click
        private static RBFAdaptTopologia vytvorSiet()
        {
            // The generator has no seed, so values change from run to run. Each group spreads over
            // less than 1 per axis, while the two groups are about 70 and 40 apart.
            Random rnd = new Random();
            List<List<double>> vstup = new List<List<double>>();
            List<List<double>> vystup = new List<List<double>>();
            for (int i = 0; i < 20; i++)
            {
                vstup.Add(new List<double> { 10 + rnd.NextDouble(), 20 + rnd.NextDouble() });
                vystup.Add(new List<double> { 1, 0 });
                vstup.Add(new List<double> { 80 + rnd.NextDouble(), 60 + rnd.NextDouble() });
                vystup.Add(new List<double> { 0, 1 });
            }

            // The 1 x 1 SOM is used only for transformujData, which scales each column to <0,1> by
            // its min and max. Inputs of the first group land near 0 and inputs of the second near
            // 1.
            SOM transformacia = new SOM(vstup, 1, 1);
            vstupneHodnoty.vstupData = vstup;
            // The out argument writes the min/max list straight into the static field that the
            // network later reads.
            vstupneHodnoty.vstupDataTransform = transformacia.transformujData(vstup, out vstupneHodnoty.vstupMinMaxHodnoty);
            vstupneHodnoty.vystupData = vystup;
            vstupneHodnoty.vystupDataTransform = transformacia.transformujData(vystup, out vstupneHodnoty.vystupMinMaxHodnoty);
            // The static fields must be filled before the network is built, because the learning
            // methods and the assertions read them there.
            return new RBFAdaptTopologia(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, vstupneHodnoty.vystupDataTransform);
        }

        // model: aspon jedna RBF jednotka, ku kazdej vektor vah dlzky vystupu a stred dlzky vstupu
        private static void overModel(List<RBFJednotka> jednotky, List<List<double>> vahy)
        {
            Assert.NotEmpty(jednotky);
            Assert.Equal(jednotky.Count, vahy.Count);
            // Both lengths are 2: each weight vector has one entry per output column and each
            // centre one entry per input column.
            Assert.All(vahy, v => Assert.Equal(2, v.Count));
            Assert.All(jednotky, j => Assert.Equal(2, j.stred.Count));
        }

        [Fact]
        public void RANEKF_ucenie_ulozi_model()
        {
            // The flag is cleared first, so the assertion shows that this run set it.
            vstupneHodnoty.RANEKFNacitanyModel = false;
            vytvorSiet().RANEKFUciaciProces();
            Assert.True(vstupneHodnoty.RANEKFNacitanyModel);
            overModel(vstupneHodnoty.RANEKFModelRBFJednotky, vstupneHodnoty.RANEKFModelVahy);
        }

        [Fact]
        public void EMRAN_ucenie_ulozi_model()
        {
            vstupneHodnoty.EMRANNacitanyModel = false;
            vytvorSiet().EMRANUciaciProces();
            Assert.True(vstupneHodnoty.EMRANNacitanyModel);
            overModel(vstupneHodnoty.EMRANModelRBFJednotky, vstupneHodnoty.EMRANModelVahy);
        }

        [Fact]
        public void GAP_ucenie_ulozi_model()
        {
            vstupneHodnoty.GAPNacitanyModel = false;
            vytvorSiet().gapUciaciProces();
            Assert.True(vstupneHodnoty.GAPNacitanyModel);
            overModel(vstupneHodnoty.GAPModelRBFJednotky, vstupneHodnoty.GAPModelVahy);
        }

        // EMRAN: jednotky, ktorych cele okno potreby je 0, sa vymazu vsetky, aj dve za sebou
        [Fact]
        public void EMRAN_vymaze_kazdu_nepotrebnu_RBF_jednotku()
        {
            RBFAdaptTopologia siet = vytvorSiet();
            BindingFlags priznaky = BindingFlags.NonPublic | BindingFlags.Instance;
            // GetValue returns the network's own list, so rows added here are seen by the pruning
            // method.
            var potreba = (List<List<int>>)typeof(RBFAdaptTopologia).GetField("RBFJednotkyPotreba", priznaky).GetValue(siet);
            for (int i = 0; i < 3; i++)
            {
                volaj(siet, "vytvorPrvuRbfJednotku", vstupneHodnoty.vstupDataTransform[i]);
                // Each unit gets a need window of EMRANPosuvneOknoN entries: all zeros for units 0
                // and 1, which sit next to each other, and all ones for unit 2.
                potreba.Add(Enumerable.Repeat(i == 2 ? 1 : 0, vstupneHodnoty.EMRANPosuvneOknoN).ToList());
            }

            // After pruning, only unit 2 may remain, and its weights and need row must remain with
            // it, so the three lists stay the same length.
            volaj(siet, "odstranRBFJednotkuDelta");
            var jednotky = (List<RBFJednotka>)typeof(RBFAdaptTopologia).GetField("RbfJednotky", priznaky).GetValue(siet);
            Assert.Equal(new[] { vstupneHodnoty.vstupDataTransform[2] }, jednotky.Select(j => j.stred));
            Assert.Single(siet.vahy);
            Assert.Single(potreba);
        }

        // sukromna metoda siete s danym poctom parametrov; ref a out hodnoty sa vratia v poli argumenty
        private static object volaj(RBFAdaptTopologia siet, string nazov, params object[] argumenty)
        {
            // The overload is chosen by name and parameter count. Single throws if no method or
            // more than one matches. Invoke writes ref and out values back into argumenty.
            return typeof(RBFAdaptTopologia).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(m => m.Name == nazov && m.GetParameters().Length == argumenty.Length).Invoke(siet, argumenty);
        }

        // spracovanie vektorov (spracujVektory) pocita RBF jednotku tak ako ucenie, exp(-|x - c|^2 / s^2),
        // a matica B pre EKF su derivacie vystupu w * exp(-|x - c|^2 / s^2) podla w, c a s
        [Fact]
        public void RBF_aktivacia_spracovania_ako_pri_uceni_a_gradient_EKF()
        {
            RBFAdaptTopologia siet = vytvorSiet();
            List<double> c = vstupneHodnoty.vstupDataTransform[0];
            volaj(siet, "vytvorPrvuRbfJednotku", c);        // sirka 0.5
            // The offset gives |x - c|^2 = 0.0225 + 0.04 = 0.0625. With s^2 = 0.25, the expected
            // activation is exp(-0.25).
            List<double> x = new List<double> { c[0] + 0.15, c[1] + 0.2 };

            // The array holds x, unit index 0 and a slot for the third argument. After the call,
            // ucenie[2] holds the value the method wrote, and that value is passed on to
            // vytvorGradientnuMaticuB.
            object[] ucenie = { x, 0, 0.0 };
            double fi = (double)volaj(siet, "spocitajRbfFunkciu", ucenie);
            Assert.Equal(Math.Exp(-0.0625 / 0.25), fi, 12);
            // The two-parameter overload must give the same activation as the one used in
            // learning.
            Assert.Equal(fi, (double)volaj(siet, "spocitajRbfFunkciu", x, 0), 12);

            // parametre m = [w1, w2, c1, c2, s] ako vo vytvorVektorM; B[k][i] = d y_i / d m_k
            List<double> m = new List<double> { 1, -2, c[0], c[1], 0.5 };
            // This is output i of a single unit with weight p[i], centre (p[2], p[3]) and width
            // p[4].
            Func<List<double>, int, double> y = (p, i) => p[i] * Math.Exp(-(Math.Pow(x[0] - p[2], 2) + Math.Pow(x[1] - p[3], 2)) / (p[4] * p[4]));
            var B = (List<List<double>>)volaj(siet, "vytvorGradientnuMaticuB", x, m.GetRange(0, 2), c, 0.5, fi, ucenie[2]);
            for (int k = 0; k < 5; k++)
                for (int i = 0; i < 2; i++)
                {
                    // Central differences with step 1e-6 have error of order 1e-12, well within
                    // the 5 decimals that are compared.
                    List<double> plus = new List<double>(m), minus = new List<double>(m);
                    plus[k] += 1e-6;
                    minus[k] -= 1e-6;
                    Assert.Equal((y(plus, i) - y(minus, i)) / 2e-6, B[k][i], 5);
                }
        }
    }
}
