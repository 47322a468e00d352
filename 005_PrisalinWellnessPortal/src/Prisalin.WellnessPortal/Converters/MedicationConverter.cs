using System;
using System.Globalization;
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Medication card title: the drug name of a Medication ("Unnamed medication" when it has none).
    /// </summary>
    public class MedicationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var medication = value as Medication;
            if (medication == null)
            {
                return null;
            }

            // A whitespace-only name counts as missing. A real name is shown trimmed.
            return string.IsNullOrWhiteSpace(medication.DrugBrandName) ? "Unnamed medication" : medication.DrugBrandName.Trim();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
