using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Visibility of a calorie tile bound to the whole body-weight view model (Path=.): true when there is one.
    /// A Path=. binding is not run again when the model's values change, so it decides nothing on them: the tile's
    /// values follow the model (BMR and the calorie values it gives) through their own bindings.
    /// </summary>
    public class NoDatasConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null model shows the tile, even one without readings.
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
