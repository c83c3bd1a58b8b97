using System.Collections.Generic;
using System.Reflection;
using Klastrovanie_WPF;
using Xunit;

namespace Klastrovanie_WPF.Tests
{
    public class KmeansTests
    {
        // chybova funkcia (pre optimalny pocet klastrov) je sucet stvorcov vzdialenosti vektorov od centroidu ich klastra;
        // klastre a centroidy nastavuje ucenie, ktore tu bezat nemoze (vola okna WPF)
        [Fact]
        public void chybova_funkcia_je_sucet_stvorcov_vzdialenosti()
        {
            List<List<double>> vstup = new List<List<double>> { new List<double> { 0, 0 }, new List<double> { 0, 4 }, new List<double> { 5, 5 } };
            Kmeans kMeans = new Kmeans(vstup, vstup, new List<minMax>());
            typeof(Kmeans).GetField("centroidy", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(kMeans,
                new List<List<double>> { new List<double> { 0, 2 }, new List<double> { 5, 5 } });
            typeof(Kmeans).GetField("klastre", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(kMeans,
                new List<List<int>> { new List<int> { 0, 1 }, new List<int> { 2 } });

            // Centroid (0, 2) is 2 from both (0, 0) and (0, 4), giving 4 + 4. (5, 5) sits on its
            // centroid and adds 0, so the sum is 8.
            Assert.Equal(8, kMeans.chybovaFunkcia());
        }
    }
}
