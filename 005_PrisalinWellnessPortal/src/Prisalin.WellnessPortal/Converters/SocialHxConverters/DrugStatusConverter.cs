/*
 * Builds the recreational-drug tile's statement, appending substance, quantity, route, duration
 * and description in that fixed order, each only when set. A missing record or status returns a
 * placeholder sentence.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters.SocialHxConverters
{
    /// <summary>
    /// Recreational-drug tile statement from RecreationalDrug: status, substance, quantity, route,
    /// duration and description, e.g. "Past user of cocaine, 2 grams, snorting for 3 years".
    /// </summary>
    public class DrugStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var drug = value as LUMISOFT.MyWellnessPortal.RecreationalDrug;
            if (drug == null || string.IsNullOrWhiteSpace(drug.DrugStatus))
            {
                return "Drug use status not recorded";
            }

            var statement = drug.DrugStatus.Trim();
            if (!string.IsNullOrWhiteSpace(drug.Substance))
            {
                // Substance joins with " of ": status "Past user" and substance "cocaine" give
                // "Past user of cocaine".
                statement += " of " + drug.Substance.Trim();
            }
            if (drug.Qty.HasValue && drug.Qty.Value > 0)
            {
                // A quantity of 2.0 with unit "grams" shows as ", 2 grams" because G29 drops
                // trailing zeros. A zero or null quantity is skipped.
                statement += string.Format(", {0:G29} {1}", drug.Qty.Value, drug.QtyUnit).TrimEnd();
            }
            if (!string.IsNullOrWhiteSpace(drug.Route))
            {
                // Route is appended after a comma as given, e.g. ", snorting". It is trimmed but
                // not reworded.
                statement += ", " + drug.Route.Trim();
            }
            if (drug.Duration.HasValue && drug.Duration.Value > 0)
            {
                statement += string.Format(" for {0:G29} {1}", drug.Duration.Value, drug.DurationUnit).TrimEnd();
            }
            if (!string.IsNullOrWhiteSpace(drug.Description))
            {
                statement += Environment.NewLine + drug.Description.Trim();
            }
            return statement;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
