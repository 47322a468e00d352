/*
 * Binding converter that turns an appointment or a practice location into a multi-line address
 * string. Appointments and locations are formatted differently, and ConvertBack always returns
 * null, so the binding works one way only.
 */
using Prisalin.WellnessPortal.MyModels.ProviderToken;
using LUMISOFT.MyWellnessPortal.Model;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Helper
{
    public class PracticeLocationAddressConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) {
                return null; 
            }
            string address="";
            var apt = value as View_PatientScheduledAppointment;
            var loc = value as PracticeLocation;
            if (apt != null) { 
                // Appointment addresses always keep the second line, even an empty one, and put a
                // space after the comma; Trim removes only whitespace and newlines at the outer
                // ends.
                address = $"{apt.AddressLine1}\n{apt.AddressLine2}\n{apt.City}, {apt.State} {apt.Zip}".Trim();
            }
            else
            {
                // For a location, an empty or blank second address line is dropped, so the result
                // has two lines instead of three.
                if (!string.IsNullOrWhiteSpace(loc.AddressLine2))
                {
                    address = $"{loc.AddressLine1}\n{loc.AddressLine2}\n{loc.City},{loc.State} {loc.Zip.Trim()}";
                }
                else {
                    address = $"{loc.AddressLine1}\n{loc.City},{loc.State} {loc.Zip.Trim()}";
                }
            }
            // Removes commas only at the very start or end of the string; a comma with a space or
            // newline beside it at the edge is left in place.
            return address.TrimStart(',').TrimEnd(',');
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
