// Stands in for LiveCharts.Wpf: an axis of a chart. A Freezable, so that its bindings find the
// chart's DataContext.
using System;
using System.Collections.Generic;
using System.Windows;

namespace LiveCharts.Wpf {
    public class Axis : Freezable {
        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register(
            nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis));

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
            nameof(Unit), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis));

        public Func<double, string> LabelFormatter {
            get => (Func<double, string>)GetValue(LabelFormatterProperty);
            set => SetValue(LabelFormatterProperty, value);
        }

        public double Unit {
            get => (double)GetValue(UnitProperty);
            set => SetValue(UnitProperty, value);
        }

        public IList<string> Labels {
            get => (IList<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        protected override Freezable CreateInstanceCore() {
            return new Axis();
        }
    }
}
