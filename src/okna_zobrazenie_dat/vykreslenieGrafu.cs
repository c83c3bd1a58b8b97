/*
 * Draws 2-D results on a ChartPlotter by turning the first two coordinates of each vector into a
 * point. Clusters become marker series with one colour per cluster, and a neuron grid becomes gray
 * segments between neighbours with red markers. Each helper only adds children to the plotter, so
 * calling it again stacks more graphs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace Klastrovanie_WPF
{
    /// <summary>
    /// Spolocne vykreslovanie 2-D vysledkov do grafu (ChartPlotter vo VysledokForm a vstupForm)
    /// </summary>
    static class vykreslenieGrafu
    {
        private static Color[] farby = { Colors.Red, Colors.Blue, Colors.Green, Colors.Orange, Colors.Purple, Colors.Brown, Colors.Magenta, Colors.DarkCyan };

        // farba i-teho klastra
        public static Color farba(int i)
        {
            // The modulo cycles through the eight colours, so cluster 8 reuses red and cluster 10
            // gets green.
            return farby[i % farby.Length];
        }

        // body (prve dve suradnice kazdeho vektora) ako jedna seria
        public static void pridajBody(ChartPlotter plotter, IEnumerable<List<double>> body, Color farba, double velkost)
        {
            // Only v[0] and v[1] are read, so each vector needs at least two coordinates and any
            // further ones are ignored.
            ObservableDataSource<Point> zdroj = new ObservableDataSource<Point>(body.Select(v => new Point(v[0], v[1])).ToList());
            zdroj.SetXYMapping(p => p);
            MarkerPointsGraph graf = new MarkerPointsGraph(zdroj);
            graf.Marker = new CirclePointMarker { Size = velkost, Fill = new SolidColorBrush(farba) };
            plotter.Children.Add(graf);
        }

        // body po klastroch (indexy do zoznamu body), kazdy klaster vlastnou farbou
        public static void pridajKlastre(ChartPlotter plotter, List<List<int>> klastre, List<List<double>> body)
        {
            // Each entry of klastre holds indices into body, and cluster i is drawn in farba(i)
            // with marker size 5.
            for (int i = 0; i < klastre.Count; i++)
                pridajBody(plotter, klastre[i].Select(k => body[k]), farba(i), 5);
        }

        // usecka medzi dvoma vektormi
        public static void pridajUsecku(ChartPlotter plotter, List<double> a, List<double> b)
        {
            ObservableDataSource<Point> zdroj = new ObservableDataSource<Point>(new[] { new Point(a[0], a[1]), new Point(b[0], b[1]) });
            zdroj.SetXYMapping(p => p);
            LineGraph ciara = new LineGraph(zdroj);
            ciara.LinePen = new Pen(Brushes.Gray, 1);
            plotter.Children.Add(ciara);
        }

        // neurony mriezky (neuron i*sirka+j) spojene s pravym a dolnym susedom
        public static void pridajMriezku(ChartPlotter plotter, List<List<double>> neurony, int sirka, int vyska)
        {
            // Neurons are stored row by row, so with sirka 3 the neuron in row 1, column 2 is
            // index 5.
            for (int i = 0; i < vyska; i++)
                for (int j = 0; j < sirka; j++)
                {
                    // Linking only to the right and lower neighbours draws each edge once, and the
                    // last column and row add no edge outward.
                    if (j + 1 < sirka)
                        pridajUsecku(plotter, neurony[i * sirka + j], neurony[i * sirka + j + 1]);
                    if (i + 1 < vyska)
                        pridajUsecku(plotter, neurony[i * sirka + j], neurony[(i + 1) * sirka + j]);
                }
            // Neurons are drawn as red markers of size 7, larger than the cluster points.
            pridajBody(plotter, neurony, Colors.Red, 7);
        }
    }
}
