using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Two-way text binding of a decimal? property: null shows as an empty text, and an empty or
    /// unreadable text is written back as null instead of failing the binding.
    /// </summary>
    public class NullableDecimelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            decimal result;
            if (string.IsNullOrWhiteSpace(text) || !decimal.TryParse(text.Trim(), NumberStyles.Number, culture, out result))
            {
                return null;
            }
            return (decimal?)result;
        }
    }
}
