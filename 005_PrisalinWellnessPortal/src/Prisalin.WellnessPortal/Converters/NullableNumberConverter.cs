using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Two-way text binding of a nullable number property: null shows as an empty text, and an empty or
    /// unreadable text is written back as null instead of failing the binding.
    /// </summary>
    public abstract class NullableNumberConverter<T> : IValueConverter where T : struct
    {
        /// <summary>
        /// Matches the TryParse(string, NumberStyles, IFormatProvider, out T) overloads of the
        /// numeric types.
        /// </summary>
        protected delegate bool Parser(string text, NumberStyles styles, IFormatProvider provider, out T result);

        readonly Parser parse;

        protected NullableNumberConverter(Parser parse)
        {
            this.parse = parse;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // Formatted with the binding culture, which is the same culture ConvertBack parses
            // with.
            return System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            T result;
            // NumberStyles.Number accepts a sign, group separators and a decimal point. For int,
            // "1.0" parses to 1 but "1.5" fails and becomes null.
            if (string.IsNullOrWhiteSpace(text) || !parse(text.Trim(), NumberStyles.Number, culture, out result))
            {
                return null;
            }
            // Boxing T? gives either a boxed T or null.
            return (T?)result;
        }
    }
}
