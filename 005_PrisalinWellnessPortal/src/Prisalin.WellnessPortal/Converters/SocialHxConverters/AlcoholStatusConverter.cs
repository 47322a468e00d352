/*
 * Builds the alcohol tile's statement from an Alcohol record, appending usage, duration and
 * description only when each is present. A missing record or status gives a fixed placeholder.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters.SocialHxConverters
{
    /// <summary>
    /// Alcohol tile statement from Alcohol: status, usage, duration and description,
    /// e.g. "Current consumer, drinks socially for 2 years".
    /// </summary>
    public class AlcoholStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var alcohol = value as LUMISOFT.MyWellnessPortal.Alcohol;
            if (alcohol == null || string.IsNullOrWhiteSpace(alcohol.AlcoholStatus))
            {
                return "Alcohol status not recorded";
            }

            var statement = alcohol.AlcoholStatus.Trim();
            if (!string.IsNullOrWhiteSpace(alcohol.Usage))
            {
                // Usage is read as a phrase after "drinks", so "socially" yields ", drinks
                // socially".
                statement += ", drinks " + alcohol.Usage.Trim();
            }
            // A zero or null duration adds nothing. 2 with unit "years" adds " for 2 years", and a
            // null unit leaves " for 2" once TrimEnd drops the space.
            if (alcohol.Duration.HasValue && alcohol.Duration.Value > 0)
            {
                statement += string.Format(" for {0:G29} {1}", alcohol.Duration.Value, alcohol.DurationUnit).TrimEnd();
            }
            if (!string.IsNullOrWhiteSpace(alcohol.Description))
            {
                statement += Environment.NewLine + alcohol.Description.Trim();
            }
            return statement;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
