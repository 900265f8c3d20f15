// Stands in for LiveCharts: the series of one chart, with the mapper that places their points.
using System.Collections.Generic;
using LiveCharts.Wpf;

namespace LiveCharts {
    public class SeriesCollection : List<Series> {
        public SeriesCollection() {
        }

        public SeriesCollection(object configuration) {
            Configuration = configuration;
        }

        public object Configuration { get; }
    }
}
