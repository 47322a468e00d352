/*
 * Formats a chat time stamp relative to the device's current date, using the first that applies:
 * time of day, "Yesterday", weekday name, or full date.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Chat time stamp the way messengers show it: the time for today, "Yesterday",
    /// the day name within the last week, otherwise the date.
    /// </summary>
    public class WhatsAppDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime))
            {
                return null;
            }

            var dated = (DateTime)value;
            // Only UTC values are shifted. Local and Unspecified kinds are taken as already local.
            if (dated.Kind == DateTimeKind.Utc)
            {
                dated = dated.ToLocalTime();
            }

            var today = DateTime.Now.Date;
            if (dated.Date == today)
            {
                return dated.ToString("hh:mm tt", culture);
            }
            if (dated.Date == today.AddDays(-1))
            {
                return "Yesterday";
            }
            // If today is Friday, last Saturday to Wednesday show their day names. The Friday a
            // week ago, anything older and any future date fall through to MM/dd/yyyy.
            if (dated.Date > today.AddDays(-7) && dated.Date < today)
            {
                return dated.ToString("dddd", culture);
            }
            return dated.ToString("MM/dd/yyyy", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
