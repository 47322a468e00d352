/*
 * Android-backed helpers for video thumbnails, stream copying, JSON over streams, and caching chat
 * documents in the app's Personal folder. Cached chat files are named MessageID plus an extension,
 * so SaveDocument(teleMessenger, ...) writes the files that LoadFile(teleMessenger, ...) later
 * finds. The chat converters treat LoadFile's empty string as "not cached".
 */
using Xamarin.Forms;
using Android.Media;
using System.IO;
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http;
using Android.App;

namespace Prisalin.WellnessPortal.Extensions
{
    public static class Utilities
    {
        /// <summary>
        /// Grabs the frame at usecond microseconds from the video at url and encodes it as PNG. It
        /// returns an ImageSource and also passes the bytes back through streams. When no frame
        /// comes back, the result is null and streams is left as it was.
        /// </summary>
        public static ImageSource GenerateThumbImage(string url, long usecond, ref byte[] streams)
        {
            MediaMetadataRetriever media = new MediaMetadataRetriever();
            media.SetDataSource(url);
            var imageFrame = media.GetFrameAtTime(usecond);
            if (imageFrame != null)
            {
                var imageStream = new MemoryStream();
                imageFrame.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, imageStream);
                var bitmapData = imageStream.ToArray();
                streams = bitmapData;
                // The factory opens a new MemoryStream over the same bytes on each call, so the
                // image can be loaded more than once.
                return ImageSource.FromStream(() =>
                {
                    return new MemoryStream(bitmapData);
                });

            }
            return null;
        }

        public static byte[] ReadFully(Stream input)
        {
            // Copies in 16 KB chunks until Read returns 0, so it works for streams whose length is
            // unknown.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public static T DeserializeJsonFromStream<T>(this Stream stream)
        {
            // A null or unreadable stream gives default(T). Otherwise the stream is disposed along
            // with the reader.
            if (stream == null || stream.CanRead == false)
                return default(T);

            using (var sr = new StreamReader(stream))
            using (var jtr = new JsonTextReader(sr))
            {
                var js = new JsonSerializer();
                var searchResult = js.Deserialize<T>(jtr);
                return searchResult;
            }
        }

        static HttpContent CreateHttpContent(object content)
        {
            HttpContent httpContent = null;

            if (content != null)
            {
                var ms = new MemoryStream();
                SerializeJsonIntoStream(content, ms);
                // Rewinding is needed because serialization leaves the position at the end and
                // StreamContent sends from the current position. A null content gives null.
                ms.Seek(0, SeekOrigin.Begin);
                httpContent = new StreamContent(ms);
                httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            }

            return httpContent;
        }

        public static void SerializeJsonIntoStream(object value, Stream stream)
        {
            // Writes UTF-8 without a byte order mark. leaveOpen is true so the caller's stream
            // survives the writer's disposal, and the flush pushes the buffered JSON into it
            // first.
            using (var sw = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            using (var jtw = new JsonTextWriter(sw) { Formatting = Newtonsoft.Json.Formatting.None })
            {
                var js = new JsonSerializer();
                js.Serialize(jtw, value);
                jtw.Flush();
            }
        }

        public async static Task<string> StreamToStringAsync(Stream stream)
        {
            string content = null;

            // A null stream gives null; otherwise the stream is disposed after reading.
            if (stream != null)
                using (var sr = new StreamReader(stream))
                    content = await sr.ReadToEndAsync();

            return content;
        }

        /// <summary>
        /// Returns the cached path when the file exists, else string.Empty. For example, MessageID
        /// 42 with ThumbExtension ".jpg" and IsThumbnail true checks &lt;Personal&gt;/42.jpg.
        /// </summary>
        public static string LoadFile(this TeleMessenger teleMessenger, bool IsThumbnail)
        {
            string fileToWrite;
            var dataExt = JsonConvert.DeserializeObject<DataExtension>(teleMessenger.DocumentExtension);

            string folderpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (IsThumbnail == true)
            {
                fileToWrite =Path.Combine(folderpath, teleMessenger.MessageID.ToString() + dataExt.ThumbExtension);
            }
            else
            {
                fileToWrite = Path.Combine(folderpath, teleMessenger.MessageID.ToString() + dataExt.FileExtension);
            }

            if (System.IO.File.Exists(fileToWrite))
                return fileToWrite;
            return string.Empty;
        }

        public static string LoadFile(string fileid)
        {
            string folderpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string fileToWrite = Path.Combine(folderpath, fileid);

            if (System.IO.File.Exists(fileToWrite))
                return fileToWrite;
            return string.Empty;
        }

        static byte[] SaveStreamIntoBytes(Stream input)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public static async Task<string> SaveDocument(byte[] stream)
        {
            string localPath = null;

            // Writes to a new GUID-named file with no extension on a worker thread. localPath is
            // assigned inside the lambda, so it is read only after the await.
            await Task.Run(() =>
            {
                string folderpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                localPath = Path.Combine(folderpath, Guid.NewGuid().ToString());
                System.IO.File.WriteAllBytes(localPath, stream);
                return localPath;
            });
            return localPath;
        }

        public static async Task<string> SaveDocument(this TeleMessenger teleMessenger, byte[] stream, string extension)
        {
            var dataExt = JsonConvert.DeserializeObject<DataExtension>(teleMessenger.DocumentExtension);

            string localPath = null;

            await Task.Run(() =>
            {
                string folderpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // LoadFile finds this file only when extension equals the FileExtension or
                // ThumbExtension it checks. An existing file of the same name is overwritten.
                localPath = Path.Combine(folderpath, teleMessenger.MessageID.ToString() + extension);

                System.IO.File.WriteAllBytes(localPath, stream);
                return localPath;
            });


            return localPath;

        }

      

    }

}
