using System.Collections.Generic;
using Klastrovanie_WPF;
using Xunit;

namespace Klastrovanie_WPF.Tests
{
    public class SOMTests
    {
        [Fact]
        public void pravidla_SOM()
        {
            List<List<double>> vstup = new List<List<double>> { new List<double> { 2, 10 }, new List<double> { 4, 30 }, new List<double> { 6, 20 } };

            // mriezka 2 x 3 (vyska x sirka): neuron i*sirka+j
            SOM som = new SOM(vstup, 3, 2);
            // each neuron's weights equal its grid position (column, row), so the winner is
            // predictable.
            for (int n = 0; n < 6; n++)
                som.vahy[n] = new List<double> { n % 3, n / 3 };
            // (1.9, 0.8) is nearest to weights (2, 1), neuron 5, i.e. row 1, column 2.
            Assert.Equal(new[] { 1, 2 }, som.urcNajblizsiNeuron(new List<double> { 1.9, 0.8 }));
            // 3 = |1-0| + |2-0|, row plus column difference.
            Assert.Equal(3, som.vzdialenostNeuronov(0, 0, new[] { 1, 2 }));

            // princip svedomia: neuron, ktory vyhral viac ako 1.5-nasobok priemeru (aspon 5), sa preskoci
            SOM svedomie = new SOM(vstup, 2, 1);
            svedomie.vahy[0] = new List<double> { 0, 0 };
            svedomie.vahy[1] = new List<double> { 1, 1 };
            // neuron 0 stays closer, yet only seven calls go to it; the eighth goes to neuron 1.
            for (int k = 0; k < 7; k++)
                Assert.Equal(new[] { 0, 0 }, svedomie.urcNajblizsiNeuronPrincipSvedomia(new List<double> { 0.1, 0.1 }));
            Assert.Equal(new[] { 0, 1 }, svedomie.urcNajblizsiNeuronPrincipSvedomia(new List<double> { 0.1, 0.1 }));

            // transformacia kazdeho stlpca na <0,1> s jeho min a max
            List<minMax> minMaxHodnoty;
            List<List<double>> trans = som.transformujData(vstup, out minMaxHodnoty);
            Assert.Equal(new List<double> { 0, 0 }, trans[0]);
            // (4-2)/(6-2) = 0.5 and (30-10)/(30-10) = 1.
            Assert.Equal(new List<double> { 0.5, 1 }, trans[1]);
            Assert.Equal(new List<double> { 1, 0.5 }, trans[2]);
            Assert.Equal(new[] { new minMax(2, 6), new minMax(10, 30) }, minMaxHodnoty);

            // stlpec s jednou hodnotou dostane 1, z ktorej retransformacia (hodnota * max) vrati povodnu hodnotu
            trans = som.transformujData(new List<List<double>> { new List<double> { 2, 7 }, new List<double> { 4, 7 } }, out minMaxHodnoty);
            Assert.Equal(new List<double> { 0, 1 }, trans[0]);
            Assert.Equal(new List<double> { 1, 1 }, trans[1]);
        }
    }
}
