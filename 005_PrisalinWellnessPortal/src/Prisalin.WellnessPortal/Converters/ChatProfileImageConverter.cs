using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Picture of a chat room member (View_ChatMember): a PATIENT member's ExternalID is a patient id,
    /// any other role's ExternalID a provider id.
    /// </summary>
    public class ChatProfileImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var chatMember = value as LUMISOFT.MyWellnessPortal.View_ChatMember;
            if (chatMember == null)
            {
                // With no member, the patient converter's default avatar is shown.
                return new ProfileImageConverter().Convert(null, targetType, parameter, culture);
            }

            // The match is exact and case-sensitive. Any role other than "PATIENT" is looked up as
            // a provider.
            if (chatMember.RoleName == "PATIENT")
            {
                return new ProfileImageConverter().Convert(chatMember.ExternalID, targetType, parameter, culture);
            }
            return new ProviderProfileImageConverter().Convert(chatMember.ExternalID, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
