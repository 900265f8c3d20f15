// Stands in for LiveCharts: the values of one series. A plain list, so that the dashboard's
// timer thread can fill it without raising collection events into WPF.
using System.Collections.Generic;

namespace LiveCharts {
    public class ChartValues<T> : List<T> {
    }
}
