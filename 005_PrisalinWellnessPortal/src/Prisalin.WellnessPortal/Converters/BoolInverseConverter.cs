using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Negates a bool (e.g. the upload spinner of a chat message is visible while Uploaded is false).
    /// </summary>
    public class BoolInverseConverter : IValueConverter
    {
        /// <summary>
        /// A null value counts as false, so it comes out true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return true;
            }
            // A non-null value that is not a bool throws InvalidCastException.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
