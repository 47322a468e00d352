/*
 * Inverts a boolean for a XAML binding: null becomes true, true becomes false and false becomes
 * true. A non-null value that is not a bool fails the cast in Convert. ConvertBack throws, so the
 * binding works one way only.
 */
using System;
using System.Globalization;
using System.Text;
using Android.Graphics;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class DocumentStatusConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null)
            {
                return true;
            }
            var Checked = (bool)value;
            return !Checked;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
