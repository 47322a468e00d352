using System;
using System.Globalization;
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Hemoglobin A1C tile statement: the estimated average glucose of an A1C reading (Value1, in %),
    /// eAG (mg/dL) = 28.7 x A1C - 46.7 (ADAG formula).
    /// </summary>
    public class AVGBloodGlucoseConverter : IValueConverter
    {
        /// <summary>
        /// Null when the reading or its A1C value is missing, so the statement label stays empty.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var hemoglobin = value as PatientObservation;
            if (hemoglobin == null || !hemoglobin.Value1.HasValue)
            {
                return null;
            }

            // Rounded to whole mg/dL, with midpoints going to the even number. For example, A1C 7:
            // 28.7 x 7 - 46.7 = 154.2, shown as 154.
            var averageGlucose = Math.Round(28.7m * hemoglobin.Value1.Value - 46.7m, 0);
            return string.Format("My estimated average blood glucose is {0} mg/dL", averageGlucose);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
