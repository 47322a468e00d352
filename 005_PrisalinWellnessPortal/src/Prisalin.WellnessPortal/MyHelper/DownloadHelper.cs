/*
 * Streams a chat file from the web API to local storage, updating the message's progress as it
 * goes, then marks the message done. DownloadFile reads the file extension from the message's
 * DocumentExtension JSON, names the file after the message id, and copies the response in chunks.
 */
using LUMISOFT.MyWellnessPortal;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Prisalin.WellnessPortal.MyHelper
{
    /// <summary>
    /// Downloads a chat message's audio or video file into the app's personal folder, reporting progress on the message.
    /// </summary>
    public class DownloadHelper
    {
        readonly TeleMessenger message;

        public DownloadHelper(TeleMessenger message)
        {
            this.message = message;
        }

        public async Task DownloadFile()
        {
            var extension = JsonConvert.DeserializeObject<DataExtension>(message.DocumentExtension);
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = Path.Combine(folder, message.MessageID + extension.FileExtension);
            // The extension is escaped for the query string, and the media type is lower-cased, so
            // "Video" is sent as "video".
            var uri = $"{MyWellness.WebURI}/api/TeleMessengers/ChatDoc?Fileid={message.MessageID}&Extension={Uri.EscapeDataString(extension.FileExtension)}&FileType={message.MediaType.ToLowerInvariant()}";
            using (var client = new HttpClient())
            using (var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead))
            {
                // A failed status returns early, leaving progress and Uploaded unchanged.
                if (!response.IsSuccessStatusCode)
                    return;
                // ResponseHeadersRead lets the body stream while it downloads. Without a
                // Content-Length, total is -1 and progress stays untouched until the final 100.
                var total = response.Content.Headers.ContentLength ?? -1;
                Directory.CreateDirectory(folder);
                using (var source = await response.Content.ReadAsStreamAsync())
                using (var target = File.Create(path))
                {
                    var buffer = new byte[81920];
                    long done = 0;
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        await target.WriteAsync(buffer, 0, read);
                        done += read;
                        // Example: 40960 of 163840 bytes gives 25. The product is computed as a
                        // long, so large files do not overflow.
                        if (total > 0)
                            message.DownloadProgress = (int)(done * 100 / total);
                    }
                }
            }
            message.DownloadProgress = 100;
            message.Uploaded = true;
        }
    }
}
