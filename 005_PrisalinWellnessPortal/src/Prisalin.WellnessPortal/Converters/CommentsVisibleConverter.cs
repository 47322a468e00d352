/*
 * Shows the comment area only for a TeleMessenger whose Message is not null. Any other value,
 * including null, gives false, and an empty-string Message still counts as present.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    public class CommentsVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var teleMessenger = value as TeleMessenger;
            if (teleMessenger == null)
                return false;
            else
                return teleMessenger.Message != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
