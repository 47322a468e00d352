/*
 * Maps a bound value to a StackOrientation. An orientation passes through, a flag picks horizontal
 * or vertical, and any other value is parsed by name, falling back to vertical.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// StackOrientation from a flag or a name: true (or "Horizontal") lays out horizontally,
    /// false (or "Vertical") vertically.
    /// </summary>
    public class OrientationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is StackOrientation)
            {
                return value;
            }
            if (value is bool)
            {
                return (bool)value ? StackOrientation.Horizontal : StackOrientation.Vertical;
            }

            StackOrientation orientation;
            // Parsing ignores case, so "horizontal" gives Horizontal. Enum.TryParse also accepts
            // numeric text such as "1".
            if (value != null && Enum.TryParse(value.ToString(), true, out orientation))
            {
                return orientation;
            }
            return StackOrientation.Vertical;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
