/*
 * Labels a date as "Today", "Yesterday" or a full date with the month name. [Preserve] keeps the
 * members from being stripped by the linker.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Prisalin.WellnessPortal.Converters
{
    [Preserve(AllMembers = true)]
    public class DateTimeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var currentDate = DateTime.Now.Date;
            // This is an unboxing cast, so a null value throws. Only the date parts are compared,
            // against local DateTime.Now, so 23:59 on the previous day still shows "Yesterday".
            var date = (DateTime)value;
            if (date.Date == currentDate)
            {
                return "Today";
            }
            else if (date.Date == currentDate.AddDays(-1))
            {
                return "Yesterday";
            }
            else
            {
                // Formatted with the current culture, not the culture argument.
                return date.ToString("MMMM dd, yyyy");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


    
}
