using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Name of the sender of a TeleMessenger (the message being replied to in the chat editor):
    /// "You" when the signed-in user sent it, otherwise the role of the active chat room's member ("Patient", "Provider").
    /// </summary>
    public class NameFromIDConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var teleMessenger = value as TeleMessenger;
            if (teleMessenger == null)
            {
                return null;
            }

            long myId;
            // With no signed-in detail or a non-numeric Id, TryParse fails and the sender is never
            // "You".
            if (long.TryParse(LUMISOFT.MyWellnessPortal.MyWellness._ProviderAuthTokenDetail?.Id, out myId) && teleMessenger.SenderID == myId)
            {
                return "You";
            }

            // Every sender other than the user gets the active room's role, not a role looked up
            // for that sender.
            var chatRoom = LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic?.ActiveChatRoom;
            if (chatRoom != null && !string.IsNullOrWhiteSpace(chatRoom.RoleName))
            {
                var role = chatRoom.RoleName.Trim();
                // Example: "PATIENT" becomes "Patient". A one-letter role works because
                // Substring(1) gives an empty string.
                return role.Substring(0, 1).ToUpperInvariant() + role.Substring(1).ToLowerInvariant();
            }

            // With no active room or role, the raw sender id is shown.
            return teleMessenger.SenderID.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
