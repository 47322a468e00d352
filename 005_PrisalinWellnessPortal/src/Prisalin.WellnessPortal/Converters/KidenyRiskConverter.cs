using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Kidney risk statement from a KidneyDisease reading. Albuminuria category from the
    /// microalbumin/creatinine ratio (mg/g; the microalbumin value when no ratio was entered):
    /// below 30 normal, 30-300 moderately increased (microalbuminuria), above 300 severely increased.
    /// </summary>
    public class KidenyRiskConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var kidneyDisease = value as LUMISOFT.MyWellnessPortal.KidneyDisease;
            if (kidneyDisease == null)
            {
                return null;
            }

            // The ratio takes priority. The raw microalbumin value is used only when the ratio is
            // null.
            var albumin = kidneyDisease.MicroalbCreatRatio ?? kidneyDisease.MicroalbuminUrine;
            if (!albumin.HasValue)
            {
                return "No microalbumin result recorded";
            }

            // Example: 29.9 is normal. Exactly 30 and exactly 300 are both moderately increased.
            if (albumin.Value < 30)
            {
                return "My urine albumin is normal. My risk of kidney disease is low";
            }
            if (albumin.Value <= 300)
            {
                return "My urine albumin is moderately increased (microalbuminuria). I am at increased risk of kidney disease";
            }
            // Anything above 300, such as 300.1, is severely increased.
            return "My urine albumin is severely increased (macroalbuminuria). I am at high risk of kidney disease";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
