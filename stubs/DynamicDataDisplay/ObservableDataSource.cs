// Stand-in for Dynamic Data Display's data sources: a list of items and the mapping that turns each into a point.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        IEnumerable<Point> GetPoints();
    }

    public class ObservableDataSource<T> : IPointDataSource
    {
        private readonly List<T> collection;
        private Func<T, Point> xyMapping;

        public ObservableDataSource(IEnumerable<T> data)
        {
            // Copied once, never reporting changes, unlike Dynamic Data Display's
            // ObservableDataSource, which notifies the chart.
            collection = new List<T>(data);
        }

        public void SetXYMapping(Func<T, Point> mapping)
        {
            xyMapping = mapping;
        }

        public IEnumerable<Point> GetPoints()
        {
            return collection.Select(xyMapping);
        }
    }
}
