using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Helper
{
    /// <summary>
    /// Initials of a name for an avatar placeholder: first letters of the first and last word,
    /// e.g. "John Smith" -> "JS", "Anna" -> "A".
    /// </summary>
    public class MessageInitialNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value as string;
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // Commas, dots and hyphens also split words, so "Smith, John" gives "SJ" and
            // "Anne-Marie" gives "AM".
            var words = name.Split(new[] { ' ', ',', '.', '-' }, StringSplitOptions.RemoveEmptyEntries);
            // Input made only of separators, e.g. "-.", leaves no words.
            if (words.Length == 0)
            {
                return string.Empty;
            }

            var initials = words.Length == 1
                ? words[0].Substring(0, 1)
                : words.First().Substring(0, 1) + words.Last().Substring(0, 1);
            return initials.ToUpperInvariant();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Works one way only; binding back throws.
            throw new NotImplementedException();
        }
    }
}
