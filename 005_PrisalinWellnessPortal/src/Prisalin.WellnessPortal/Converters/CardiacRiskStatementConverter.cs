/*
 * Runs the same waist-hip calculation as CardiacRiskValueConverter, passing Value1, "inch" and
 * Value2, but binds the WHRStatement text instead of the ratio.
 */
using System;
using System.Globalization;
using LUMISOFT.VitalCalculater;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class CardiacRiskStatementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A direct cast: null passes through and returns null, while another type throws.
            var waistHip = (LUMISOFT.MyWellnessPortal.Model.PatientObservation)value;
            if (waistHip == null)
            {
                return null;
            }
            var cm = new VitalCalculationManager();
            Results result = cm.CalculateWHR(waistHip.Value1,"inch",waistHip.Value2);

            // A null result from CalculateWHR gives null instead of throwing.
            return result?.WHRStatement;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
