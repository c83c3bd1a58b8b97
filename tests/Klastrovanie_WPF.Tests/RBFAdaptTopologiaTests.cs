using System;
using System.Collections.Generic;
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

            SOM transformacia = new SOM(vstup, 1, 1);
            vstupneHodnoty.vstupData = vstup;
            vstupneHodnoty.vstupDataTransform = transformacia.transformujData(vstup, out vstupneHodnoty.vstupMinMaxHodnoty);
            vstupneHodnoty.vystupData = vystup;
            vstupneHodnoty.vystupDataTransform = transformacia.transformujData(vystup, out vstupneHodnoty.vystupMinMaxHodnoty);
            return new RBFAdaptTopologia(vstupneHodnoty.vstupData, vstupneHodnoty.vstupDataTransform, vstupneHodnoty.vstupMinMaxHodnoty, vstupneHodnoty.vystupDataTransform);
        }

        // model: aspon jedna RBF jednotka, ku kazdej vektor vah dlzky vystupu a stred dlzky vstupu
        private static void overModel(List<RBFJednotka> jednotky, List<List<double>> vahy)
        {
            Assert.NotEmpty(jednotky);
            Assert.Equal(jednotky.Count, vahy.Count);
            Assert.All(vahy, v => Assert.Equal(2, v.Count));
            Assert.All(jednotky, j => Assert.Equal(2, j.stred.Count));
        }

        [Fact]
        public void RANEKF_ucenie_ulozi_model()
        {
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
    }
}
