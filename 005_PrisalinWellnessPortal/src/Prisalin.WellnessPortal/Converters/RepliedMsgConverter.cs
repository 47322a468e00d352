using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Reply bubble text: a "Reply" TeleMessenger carries the quoted message in Message and the
    /// reply itself in DocumentExtension (a DataExtension JSON with "message"), see ChatMessageViewModel.CreateMessage.
    /// </summary>
    public class RepliedMsgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var teleMessenger = value as TeleMessenger;
            // Messages that are not replies have no DocumentExtension, so there is no reply text.
            if (teleMessenger == null || string.IsNullOrWhiteSpace(teleMessenger.DocumentExtension))
            {
                return null;
            }

            // Malformed JSON gives null instead of throwing out of the binding while the message
            // list renders.
            try
            {
                var dataExt = Newtonsoft.Json.JsonConvert.DeserializeObject<DataExtension>(teleMessenger.DocumentExtension);
                return dataExt?.Message;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
