/*
 * Holds one chart data point: a label or date text plus numeric values. Each of the four
 * constructors sets a different subset of properties and leaves the rest at null or 0.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.Shared
{
    /// <summary>
    /// DESCRIPTION : Chart Model Class 
    /// </summary>
    public class ChartModel
    {
        public string Name { get; set; }
        public string dateTime { get; set; }
        public double Value { get; set; }
        public double Size { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        /// <summary>
        /// Values land in properties other than their parameter names: high goes to Value, low to
        /// Size, open to High and close to Low, while dateTime stays null.
        /// </summary>
        public ChartModel(string name, double high, double low, double open, double close)
        {
            Name = name;
            Value = high;
            Size = low;
            High = open;
            Low = close;
        }

        public ChartModel(DateTime date, double value, double size)
        {
            // DateTime.ToString() uses the current culture, so the stored text depends on device
            // settings.
            dateTime = date.ToString();
            Value = value;
            Size = size;
        }
        public ChartModel(string dateTime, double value)
        {
            this.dateTime = dateTime;
            Value = value;
        }
        public ChartModel(DateTime dateTime, double value)
        {
            this.dateTime = dateTime.ToString();
            Value = value;
        }
    }
}
