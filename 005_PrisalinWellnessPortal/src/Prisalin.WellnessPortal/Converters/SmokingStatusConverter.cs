/*
 * Builds the smoking tile's statement, adding each optional part only when it holds a value, with
 * the description on its own line.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Smoking status tile statement from SmokingStatus: status, quantity, duration and description,
    /// e.g. "Current smoker, 1 pack(s)/day for 5 years".
    /// </summary>
    public class SmokingStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var smoking = value as LUMISOFT.MyWellnessPortal.SmokingStatus;
            if (smoking == null || string.IsNullOrWhiteSpace(smoking.SmokeStatus))
            {
                return "Smoking status not recorded";
            }

            var statement = smoking.SmokeStatus.Trim();
            // Quantity is skipped when null or zero. G29 drops trailing zeros, so 1.50 shows as
            // "1.5", and TrimEnd removes the space left by a null unit.
            if (smoking.Qty.HasValue && smoking.Qty.Value > 0)
            {
                statement += string.Format(", {0:G29} {1}", smoking.Qty.Value, smoking.QtyUnit).TrimEnd();
            }
            if (smoking.Duration.HasValue && smoking.Duration.Value > 0)
            {
                statement += string.Format(" for {0:G29} {1}", smoking.Duration.Value, smoking.DurationUnit).TrimEnd();
            }
            if (!string.IsNullOrWhiteSpace(smoking.Description))
            {
                // The free text follows on a new line, e.g. "Current smoker, 1 pack(s)/day" with
                // "Trying to quit" below it.
                statement += Environment.NewLine + smoking.Description.Trim();
            }
            return statement;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
