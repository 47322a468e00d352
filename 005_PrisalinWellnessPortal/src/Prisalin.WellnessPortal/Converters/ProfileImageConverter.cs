using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Patient picture from a PatientDemographicsID (patient id): the server's profile image,
    /// or the default avatar when there is no id.
    /// </summary>
    public class ProfileImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long patientId;
            // Any value is read through ToString. A null, non-numeric, zero or negative id gets
            // the default avatar.
            if (value == null || !long.TryParse(value.ToString(), out patientId) || patientId <= 0)
            {
                // The stream factory runs each time the image loads, so it gets a fresh stream
                // every time.
                return ImageSource.FromStream(() => LUMISOFT.MyWellnessPortal.MyWellness.GetStreamProfileImage());
            }

            var uri = string.Format("{0}/api/PatientDemographics/GetProfileImage?PatientDemographicsID={1}", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, patientId);
            return new UriImageSource { Uri = new Uri(uri) };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
