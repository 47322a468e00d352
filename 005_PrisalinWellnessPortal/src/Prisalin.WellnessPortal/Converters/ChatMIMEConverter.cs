/*
 * Resolves the image source for a chat attachment: a locally saved copy when one exists, otherwise
 * a server download URL. Utilities.LoadFile signals "not cached" with an empty string, which is
 * what the check below relies on. A message without DocumentExtension gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    public class ChatMIMEConverter : IValueConverter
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
                // Passing false asks LoadFile for the full file, named MessageID plus
                // FileExtension, not the thumbnail.
                string exits = Extensions.Utilities.LoadFile(teleMessenger, false);

                if (exits != string.Empty)
                    return exits;
                    
                var uri = string.Format("{0}/api/TeleMessengers/ChatDoc?Fileid={1}&Extension={2}&FileType=image", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, teleMessenger.MessageID, dataExt.FileExtension);
                // For example, MessageID 42 with FileExtension ".png" gives
                // {WebURI}/api/TeleMessengers/ChatDoc?Fileid=42&Extension=.png&FileType=image.
                return string.Format("{0}/api/TeleMessengers/ChatDoc?Fileid={1}&Extension={2}&FileType=image", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, teleMessenger.MessageID, dataExt.FileExtension);



            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
