/*
 * A three-column SfPicker for choosing a 12-hour time, with its hour, minute and AM/PM lists built
 * once in the constructor. Time holds the three lists in column order and becomes ItemsSource.
 * Headers holds the matching column titles and becomes ColumnHeaderText. The picker shows a
 * header, a footer and column headers.
 */
using System.Collections.ObjectModel;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class CustomTimePicker : SfPicker
    {
        public ObservableCollection<object> Time { get; set; }
        public ObservableCollection<string> Headers { get; set; }

        public ObservableCollection<object> Minute;
        public ObservableCollection<object> Hour;
        public ObservableCollection<object> Format;

        public CustomTimePicker()
        {
            Time = new ObservableCollection<object>();
            Hour = new ObservableCollection<object>();
            Minute = new ObservableCollection<object>();
            Format = new ObservableCollection<object>();
            Headers = new ObservableCollection<string>();
            // Android gets upper-case column titles; every other platform gets title case.
            if (Device.RuntimePlatform == "Android")
            {
                Headers.Add("HOUR");
                Headers.Add("MINUTE");
                Headers.Add("FORMAT");
            }
            else
            {
                Headers.Add("Hour");
                Headers.Add("Minute");
                Headers.Add("Format");
            }
            
            ShowFooter = true;
            ShowHeader = true;
            ShowColumnHeader = true;
            HeaderText = "Estimated Visit Time";
            PopulateTimeCollection();
            ItemsSource = Time;
            ColumnHeaderText = Headers;
        }
        void PopulateTimeCollection()
        {
            // Hours run from 1 to 12 without padding.
            for (int i = 1; i <= 12; i++)
            {
                Hour.Add(i.ToString());
            }
            for (int i = 0; i < 60; i = i + 1)
            {
                // Minutes are padded to two digits, so 5 becomes "05", giving 60 entries from "00"
                // to "59".
                if (i < 10)
                {
                    Minute.Add("0" + i.ToString());
                }
                else
                {
                    Minute.Add(i.ToString());
                }
            }
            Format.Add("AM");
            Format.Add("PM");
            // The order of adding sets the column order, which must match the order of the header
            // titles.
            Time.Add(Hour);
            Time.Add(Minute);
            Time.Add(Format);
        }

    }
   
}
