/*
 * Turns a calorie label into its numeric part for a binding.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class CalorieConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;

            }
            var convertedText = value as string;
            // Takes the text before the first 'K' and parses it with the current culture, so
            // "250Kcal" gives 250.0. A string with no 'K' is parsed whole.
            var kCalorie = double.Parse(convertedText.Split(new char[] { 'K' })[0]);

            return kCalorie;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
