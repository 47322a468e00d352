// Stand-in for Xamarin.Essentials.Share: records the text or file the app asked to share.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public abstract class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public ShareTextRequest() { }

        public string Text { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) { FullPath = fullPath; }

        internal string FullPath { get; }
    }

    public class ShareFileRequest : ShareRequestBase
    {
        public ShareFileRequest() { }

        public ShareFile File { get; set; }
    }

    public static class Share
    {
        /// <summary>
        /// This only records the request, while the real Share opens the platform's share sheet.
        /// </summary>
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            EssentialsHost.Record("share: " + request.Title + ": " + request.Text);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            if (request?.File == null) throw new ArgumentNullException(nameof(request));
            EssentialsHost.Record("share file: " + request.Title + ": " + request.File.FullPath);
            return Task.CompletedTask;
        }
    }
}
