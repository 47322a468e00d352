using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Shows a part of a template only when its value is set (e.g. the "Started On" row of a medication
    /// when StartDate has a value).
    /// </summary>
    public class TemplateVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null hides the part. A DateTime.MinValue date and a blank or whitespace-only string
            // also count as unset. Any other non-null value shows it.
            if (value == null)
            {
                return false;
            }
            if (value is DateTime)
            {
                // DateTime.MinValue equals default(DateTime), so an unassigned non-nullable date
                // hides the row.
                return (DateTime)value != DateTime.MinValue;
            }
            if (value is string)
            {
                return !string.IsNullOrWhiteSpace((string)value);
            }
            return true;
        }

        /// <summary>
        /// One-way only: binding a value back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
