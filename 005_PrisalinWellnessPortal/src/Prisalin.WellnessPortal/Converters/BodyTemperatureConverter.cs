/*
 * Maps a decimal body temperature to a color band for display. Anything that is not a boxed
 * decimal, including null, gives Transparent, and so does any exception.
 */
using System;
using System.Globalization;
using Prisalin.WellnessPortal.MyModels;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class BodyTemperatureConverter : IValueConverter
    { 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The as-cast to decimal? yields null for a boxed int or double, so those values
                // also end at Transparent instead of being banded.
                var temperature = value as decimal?;
                if (temperature.HasValue)
                {
                    switch (temperature)
                    {
                        // The limits are parsed with the invariant culture so "." is always the
                        // decimal separator, whatever the device locale.
                        case var temp when temp <= decimal.Parse("97.6", CultureInfo.InvariantCulture): //"Low": // SELECT: When temperature is 97.6 F or below
                            return Color.Blue;
                        case var temp when temp >= decimal.Parse("97.7", CultureInfo.InvariantCulture) && temp <= decimal.Parse("99.5", CultureInfo.InvariantCulture): ///"Normal":  // Select: when it is 97.7 - 99.5
                            return Color.Green;
                        case var temp when temp > decimal.Parse("99.5", CultureInfo.InvariantCulture) && temp <= decimal.Parse("104.0", CultureInfo.InvariantCulture): //"Fever": // Select: when it is above 99.5 up to 104.0
                            return Color.Orange;
                        case var temp when temp > decimal.Parse("104.0", CultureInfo.InvariantCulture) && temp < decimal.Parse("106", CultureInfo.InvariantCulture): //"HighFever": // Select: when it is above 104.0 and below 106
                            return Color.Red;
                        // Default covers 106 and above, plus values that fall between the bands,
                        // such as 97.65, which is above 97.6 but below 97.7.
                        default:
                            return Color.White;
                    }
                }
                return Color.Transparent;
            }
            catch (Exception ex)
            {
                return Color.Transparent;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack hands the value back unchanged.
            return value;
        }
    }
}
