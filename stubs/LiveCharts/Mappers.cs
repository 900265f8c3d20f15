// Stands in for LiveCharts: maps a point of type T to its x and y values.
using System;

namespace LiveCharts.Configurations {
    public static class Mappers {
        public static CartesianMapper<T> Xy<T>() {
            return new CartesianMapper<T>();
        }
    }

    public class CartesianMapper<T> {
        public Func<T, double> XFunction { get; private set; }
        public Func<T, double> YFunction { get; private set; }

        public CartesianMapper<T> X(Func<T, double> x) {
            XFunction = x;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, double> y) {
            YFunction = y;
            return this;
        }
    }
}
