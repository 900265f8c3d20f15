/*
 * Holds one value of any type together with the time it was recorded.
 */
using System;

namespace Assistant.ViewModels
{
    public class DataPoint<T>
    {
        /// <summary>
        /// Leaves Value at its type's default and TimeStamp at DateTime.MinValue.
        /// </summary>
        public DataPoint()
        {
        }
        public DataPoint(DateTime timeStamp, T value)
        {
            TimeStamp = timeStamp;
            Value = value;
        }
        public T Value { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
