/*
 * Chooses a card indicator colour from a notification's numeric type. It accepts text or number
 * input and falls back to gray.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Card indicator colour of a virtual-consult Notification by its Type:
    /// 1 = pending request, 2-5 = scheduled, anything else = other.
    /// </summary>
    public class VirtualConsultConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long type;
            // Values that do not parse as whole numbers, such as null or "2.5", give gray like
            // unknown types.
            if (value == null || !long.TryParse(value.ToString(), out type))
            {
                return Color.Gray;
            }

            if (type == 1)
            {
                return Color.Orange;
            }
            // This is a range test: 3 gives green, while 0, 6 or negatives fall through to gray.
            if (type > 1 && type <= 5)
            {
                return Color.Green;
            }
            return Color.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
