/*
 * Turns a provider id into an image source: a positive id becomes a URL image from the web API,
 * and anything else gives the bundled default avatar stream.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Provider picture from a ProviderID: the server's provider image,
    /// or the default avatar when there is no id.
    /// </summary>
    public class ProviderProfileImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long providerId;
            // The id may arrive as a number or as text, since ToString then TryParse accepts both:
            // 42 and "42" give the same URL, while 0, negatives or "abc" fall back to the avatar.
            if (value == null || !long.TryParse(value.ToString(), out providerId) || providerId <= 0)
            {
                return ImageSource.FromStream(() => LUMISOFT.MyWellnessPortal.MyWellness.GetStreamProfileImage());
            }

            var uri = string.Format("{0}/api/Providers/GetProfileImage?ProviderID={1}", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, providerId);
            return new UriImageSource { Uri = new Uri(uri) };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
