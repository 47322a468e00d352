// Stand-in for Syncfusion.SfCalendar.XForms (SfCalendar, Syncfusion Essential Studio, paid, not served): a month calendar as
// data, no drawing. DataSource holds the inline events; the host taps a date with TapDate, which raises OnCalendarTapped and,
// when the date has events, InlineToggled.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    /// <summary>
    /// Only the month view exists here; Syncfusion's ViewMode also offers year, decade and century
    /// views.
    /// </summary>
    public enum ViewMode { MonthView }

    public class MonthViewSettings : BindableObject
    {
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(MonthViewSettings), Color.Default);
        public static readonly BindableProperty HeaderTextColorProperty = BindableProperty.Create(nameof(HeaderTextColor), typeof(Color), typeof(MonthViewSettings), Color.Default);

        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color HeaderTextColor { get => (Color)GetValue(HeaderTextColorProperty); set => SetValue(HeaderTextColorProperty, value); }
    }

    public class CalendarInlineEvent
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Subject { get; set; }
        public Color Color { get; set; } = Color.Default;
        public Color BackgroundColor { get; set; } = Color.Default;
    }

    public class CalendarEventCollection : ObservableCollection<CalendarInlineEvent> { }

    public class CalendarTappedEventArgs : EventArgs
    {
        public CalendarTappedEventArgs(DateTime datetime) { this.datetime = datetime; }
        public DateTime datetime { get; }
    }

    public class InlineToggledEventArgs : EventArgs { }

    public class SfCalendar : View
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(CalendarEventCollection), typeof(SfCalendar), null);
        public static readonly BindableProperty MonthViewSettingsProperty = BindableProperty.Create(nameof(MonthViewSettings), typeof(MonthViewSettings), typeof(SfCalendar), null,
            defaultValueCreator: b => new MonthViewSettings());
        public static readonly BindableProperty ShowNavigationButtonsProperty = BindableProperty.Create(nameof(ShowNavigationButtons), typeof(bool), typeof(SfCalendar), false);
        public static readonly BindableProperty ViewModeProperty = BindableProperty.Create(nameof(ViewMode), typeof(ViewMode), typeof(SfCalendar), ViewMode.MonthView);

        public CalendarEventCollection DataSource { get => (CalendarEventCollection)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public MonthViewSettings MonthViewSettings { get => (MonthViewSettings)GetValue(MonthViewSettingsProperty); set => SetValue(MonthViewSettingsProperty, value); }
        public bool ShowNavigationButtons { get => (bool)GetValue(ShowNavigationButtonsProperty); set => SetValue(ShowNavigationButtonsProperty, value); }
        public ViewMode ViewMode { get => (ViewMode)GetValue(ViewModeProperty); set => SetValue(ViewModeProperty, value); }

        public event EventHandler<CalendarTappedEventArgs> OnCalendarTapped;
        public event EventHandler<InlineToggledEventArgs> InlineToggled;

        /// <summary>The host taps a date: OnCalendarTapped; then, if the date has inline events, InlineToggled (its inline view
        /// opens or closes).</summary>
        public void TapDate(DateTime date)
        {
            // In this stub these events fire only when the host calls TapDate. Syncfusion's
            // SfCalendar raises them when the user touches a day on the month it draws.
            OnCalendarTapped?.Invoke(this, new CalendarTappedEventArgs(date));
            if (DataSource == null || !DataSource.Any(e => e.StartTime.Date <= date.Date && date.Date <= e.EndTime.Date))
                return;
            InlineToggled?.Invoke(this, new InlineToggledEventArgs());
        }
    }
}
