using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Tile visibility: true when the bound reading exists (not null, a non-empty text or collection;
    /// a bool passes through).
    /// </summary>
    public class HasDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            // A bool passes through, so this can chain on another visibility flag.
            if (value is bool)
            {
                return (bool)value;
            }
            if (value is string)
            {
                // Whitespace-only text counts as no data.
                return !string.IsNullOrWhiteSpace((string)value);
            }
            if (value is ICollection)
            {
                return ((ICollection)value).Count > 0;
            }
            // Any other non-null object counts as data, including a zero number.
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
