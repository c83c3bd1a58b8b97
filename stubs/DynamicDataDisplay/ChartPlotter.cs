// Stand-in for Microsoft Research's Dynamic Data Display (served by no registry here).
// A plain renderer: it draws the points and lines of its graphs on itself, scaled to its size;
// no axes, legend or zoom. Only the names the program's chart code uses are here.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;

[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay")]

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ChartPlotter : FrameworkElement
    {
        private const double Border = 10;

        public ChartPlotter()
        {
            Children = new ObservableCollection<PointsGraphBase>();
            // The stub redraws only when graphs are added or removed, because its data sources
            // raise no change event; in Dynamic Data Display, ObservableDataSource reports
            // appended points and the chart redraws.
            Children.CollectionChanged += (s, e) => InvalidateVisual();
        }

        public ObservableCollection<PointsGraphBase> Children { get; private set; }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Brushes.White, null, new Rect(RenderSize));
            var points = Children.SelectMany(g => g.DataSource.GetPoints()).ToList();
            if (points.Count == 0)
                return;

            double minX = points.Min(p => p.X), minY = points.Min(p => p.Y);
            double rangeX = points.Max(p => p.X) - minX, rangeY = points.Max(p => p.Y) - minY;
            double width = Math.Max(RenderSize.Width - 2 * Border, 0), height = Math.Max(RenderSize.Height - 2 * Border, 0);
            Func<Point, Point> toScreen = p => new Point(
                Border + (rangeX == 0 ? 0.5 : (p.X - minX) / rangeX) * width,
                Border + (rangeY == 0 ? 0.5 : (minY + rangeY - p.Y) / rangeY) * height);

            foreach (PointsGraphBase graph in Children)
                graph.Render(dc, toScreen);
        }
    }

    public class LineGraph : PointsGraphBase
    {
        public LineGraph(DataSources.IPointDataSource pointSource) : base(pointSource)
        {
            LinePen = new Pen(Brushes.Black, 1);
        }

        public Pen LinePen { get; set; }

        internal override void Render(DrawingContext dc, Func<Point, Point> toScreen)
        {
            var points = DataSource.GetPoints().Select(toScreen).ToList();
            for (int i = 1; i < points.Count; i++)
                dc.DrawLine(LinePen, points[i - 1], points[i]);
        }
    }

    public class MarkerPointsGraph : PointsGraphBase
    {
        public MarkerPointsGraph(DataSources.IPointDataSource dataSource) : base(dataSource)
        {
            Marker = new PointMarkers.CirclePointMarker();
        }

        public PointMarkers.CirclePointMarker Marker { get; set; }

        internal override void Render(DrawingContext dc, Func<Point, Point> toScreen)
        {
            foreach (Point point in DataSource.GetPoints().Select(toScreen))
                dc.DrawEllipse(Marker.Fill, null, point, Marker.Size / 2, Marker.Size / 2);
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public abstract class PointsGraphBase
    {
        protected PointsGraphBase(DataSources.IPointDataSource dataSource)
        {
            DataSource = dataSource;
        }

        public DataSources.IPointDataSource DataSource { get; private set; }

        internal abstract void Render(DrawingContext dc, Func<Point, Point> toScreen);
    }
}

namespace Microsoft.Research.DynamicDataDisplay.PointMarkers
{
    public class CirclePointMarker
    {
        public CirclePointMarker()
        {
            Size = 5;
            Fill = Brushes.Red;
        }

        public double Size { get; set; }
        public Brush Fill { get; set; }
    }
}
