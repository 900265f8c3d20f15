// Stands in for LiveCharts.Wpf: a chart is a renderer, so this one draws nothing and lists the
// Title of each of its series.
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts.Wpf {
    public class CartesianChart : ItemsControl {
        /// <summary>
        /// Setting Series here only copies it into ItemsSource; LiveCharts' own chart is not an
        /// ItemsControl and plots each series instead.
        /// </summary>
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(CartesianChart),
            new PropertyMetadata(null, (d, e) => ((CartesianChart)d).ItemsSource = (SeriesCollection)e.NewValue));

        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
            nameof(AxisX), typeof(FreezableCollection<Axis>), typeof(CartesianChart));

        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register(
            nameof(AxisY), typeof(FreezableCollection<Axis>), typeof(CartesianChart));

        public CartesianChart() {
            DisplayMemberPath = nameof(Wpf.Series.Title);
            AxisX = new FreezableCollection<Axis>();
            AxisY = new FreezableCollection<Axis>();
        }

        public SeriesCollection Series {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public FreezableCollection<Axis> AxisX {
            get => (FreezableCollection<Axis>)GetValue(AxisXProperty);
            set => SetValue(AxisXProperty, value);
        }

        public FreezableCollection<Axis> AxisY {
            get => (FreezableCollection<Axis>)GetValue(AxisYProperty);
            set => SetValue(AxisYProperty, value);
        }
    }
}
