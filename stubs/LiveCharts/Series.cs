// Stands in for LiveCharts.Wpf: the series that the dashboard makes. They hold their settings;
// nothing draws them.
using System.Collections;
using System.Windows.Media;

namespace LiveCharts.Wpf {
    public abstract class Series {
        public string Title { get; set; }
        public IList Values { get; set; }
    }

    public class LineSeries : Series {
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
        public double StrokeThickness { get; set; }
        public Geometry PointGeometry { get; set; }
        public double LineSmoothness { get; set; }
    }

    public class StackedColumnSeries : Series {
        public bool DataLabels { get; set; }
    }
}
