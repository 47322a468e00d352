using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Empty-template visibility, the opposite of HasDataConverter: bound to the data tile's IsVisible
    /// it inverts it; bound to a reading it is true when the reading is missing (null, empty text or collection).
    /// </summary>
    public class NoDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return true;
            }
            // A bool is inverted, so this is always the opposite of the data tile's IsVisible.
            if (value is bool)
            {
                return !(bool)value;
            }
            if (value is string)
            {
                // Whitespace-only text counts as missing.
                return string.IsNullOrWhiteSpace((string)value);
            }
            if (value is ICollection)
            {
                return ((ICollection)value).Count == 0;
            }
            // Any other non-null object counts as present, so the empty template is hidden.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
