using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Selection mark of a gallery item: the "Selected" image when IsSelected is true, else "NotSelected".
    /// </summary>
    public class SelectionBoolToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value shows "NotSelected".
            var isSelected = value is bool && (bool)value;
            return new FileImageSource { File = isSelected ? "Selected" : "NotSelected" };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
