/*
 * Saves byte content as a file in the user's personal folder and returns the full path. The stream
 * overload first buffers the whole input into memory and then hands the bytes to the byte-array
 * overload, which names the file with a new GUID plus the given extension. The message overload
 * instead names the file from the message ID and always uses ".jpg". Both writing overloads do the
 * disk write inside Task.Run and return the path captured by the lambda.
 */
using System;
using System.IO;
using System.Threading.Tasks;
namespace Prisalin.WellnessPortal.Extensions
{
    public static class ImageExtension
    {
        public async static Task<string> SaveDocument(Stream input, string extension)
        {
            // Copy a stream to a byte array. This helps if
            // you need to make multiple copies. Otherwise
            // you are dependent on streams you receive staying open
            // when you need them.

            var buffer = new byte[16 * 1024];

            using (var ms = new MemoryStream())
            {
                int read;
                // Reads in 16 KB chunks until Read returns 0 at end of stream; only the `read`
                // bytes of a partial chunk are copied.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                var bytes = ms.ToArray();
                var path = await SaveDocument(bytes, extension);
                return path;
            }
        }
        public async static Task<string> SaveDocument(TeleMessenger chatModel, byte[] bytes)
        {
            string localPath = null;
            await Task.Run(() =>
            {

                var libFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Because the name comes only from MessageID, saving twice for the same message
                // overwrites the same file.
                localPath = Path.Combine(libFolder, chatModel.MessageID.ToString() + ".jpg");
                File.WriteAllBytes(localPath, bytes);
                return localPath;
            });
            return localPath;
        }
        public async static Task<string> SaveDocument(byte[] bytes, string extension = ".jpg")
        {
            string localPath = null;
            await Task.Run(() =>
            {

                var libFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The extension is appended directly, so it needs its leading dot, e.g. ".pdf"
                // gives "<guid>.pdf".
                localPath = Path.Combine(libFolder, Guid.NewGuid().ToString() + extension);
                File.WriteAllBytes(localPath, bytes);
                return localPath;
            });
            // localPath is set inside the lambda, so it holds the path only once the awaited task
            // has finished.
            return localPath;
        }
    }
}
