/*
 * Wraps Syncfusion swipe-ended event args so a handler also receives the list view. For a
 * SwipeEndedEventArgs value it returns a new SwipeEndedExtArgs whose ListView comes from the
 * converter parameter; any other value passes through unchanged.
 */
using Syncfusion.ListView.XForms;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    public class CustomConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SwipeEndedEventArgs)
            {
                var args = new SwipeEndedExtArgs();
                SwipeEndedEventArgs swipeArgs = value as SwipeEndedEventArgs;
                // ListView is null when the parameter is not an SfListView. No other field of the
                // original args is copied onto the new object.
                args.ListView= parameter as SfListView;
                return args;

            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    public class SwipeEndedExtArgs: SwipeEndedEventArgs
    {
        public SfListView ListView { get; set; }
    }
}
