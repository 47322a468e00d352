using System;
using System.Globalization;
using Prisalin.WellnessPortal.MyViewModels;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Visibility of a calorie tile bound to the whole body-weight view model (Path=.): true when the
    /// calorie values exist, i.e. a body weight was read and its BMR (the base of every calorie value) computed.
    /// </summary>
    public class NoDatasConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bodyWeight = value as VMBodyWeight;
            if (bodyWeight == null)
            {
                return value != null;
            }
            return bodyWeight.CurrentBodyWeight != null && !string.IsNullOrWhiteSpace(bodyWeight.BMR);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
