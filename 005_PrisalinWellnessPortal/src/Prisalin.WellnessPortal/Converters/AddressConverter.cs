/*
 * Formats the selected patient's address for a one-way binding. The bound value only gates the
 * work: every part is read from the static SelectedPatient, and the joined text is also written
 * back to its PatientAddress.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class AddressConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Parts join as "Line1 Line2, City, State Zip". Whitespace is trimmed first, then any
            // run of commas at each end. With every part empty, " , ,  " becomes ", ," then " ,"
            // then a single space.
            LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientAddress = (LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.AddressLine1 + " " + LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.AddressLine2 + ", " + LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.City + ", " + LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.State + " " + LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.Zip).Trim().TrimStart(',').TrimEnd(',');

            return LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientAddress;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
