/*
 * Builds the exercise tile's statement from an Excercise record: status, type, time per day, days
 * per week and description, each added only when set.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters.SocialHxConverters
{
    /// <summary>
    /// Exercise tile statement from Excercise: status, type, daily duration, days per week and description,
    /// e.g. "Current exerciser, Walking, 30 minutes a day, 5 day(s)/week".
    /// The data-entry form labels Duration "Day(s)/Week".
    /// </summary>
    public class ExerciseStatuConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var exercise = value as LUMISOFT.MyWellnessPortal.Excercise;
            if (exercise == null || string.IsNullOrWhiteSpace(exercise.ExcerciseStatus))
            {
                return "Exercise status not recorded";
            }

            var statement = exercise.ExcerciseStatus.Trim();
            if (!string.IsNullOrWhiteSpace(exercise.Type))
            {
                statement += ", " + exercise.Type.Trim();
            }
            // 30 with unit "minutes" gives ", 30 minutes a day". " a day" is added after TrimEnd,
            // so a null unit still gives ", 30 a day".
            if (exercise.DailyDuration > 0)
            {
                statement += string.Format(", {0:G29} {1}", exercise.DailyDuration, exercise.DailyUnit).TrimEnd() + " a day";
            }
            // Duration is printed with the default format rather than G29, so 5 gives ", 5
            // day(s)/week".
            if (exercise.Duration > 0)
            {
                statement += string.Format(", {0} day(s)/week", exercise.Duration);
            }
            if (!string.IsNullOrWhiteSpace(exercise.Description))
            {
                // The free text goes on its own line after the built sentence, so it never joins
                // the comma-separated parts.
                statement += Environment.NewLine + exercise.Description.Trim();
            }
            return statement;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
