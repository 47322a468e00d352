/*
 * Resolves the preview image for a chat video in the same way ChatMIMEConverter resolves images,
 * but uses the thumbnail. LoadFile is asked for MessageID plus ThumbExtension, and the fallback
 * URL requests that extension.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class ChatVideoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var teleMessenger = value as TeleMessenger;
            if (value == null)
            {
                return null;
            }

            if (teleMessenger.DocumentExtension != null)
            {
                var dataExt = Newtonsoft.Json.JsonConvert.DeserializeObject<DataExtension>(teleMessenger.DocumentExtension);
                // Passing true makes LoadFile look for the thumbnail file. A non-empty return is
                // the local path and is bound directly.
                string exits = Extensions.Utilities.LoadFile(teleMessenger, true);

                if (exits != string.Empty)
                    return exits;

                var uri = string.Format("{0}/api/TeleMessengers/ChatDoc?Fileid={1}&Extension={2}&FileType=image", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, teleMessenger.MessageID, dataExt.ThumbExtension);
                // The URL still sends FileType=image. Only the Extension differs from
                // ChatMIMEConverter, for example Extension=.jpg when ThumbExtension is ".jpg".
                return string.Format("{0}/api/TeleMessengers/ChatDoc?Fileid={1}&Extension={2}&FileType=image", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, teleMessenger.MessageID, dataExt.ThumbExtension);


            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
