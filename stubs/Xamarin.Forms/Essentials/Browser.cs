// Stand-in for Xamarin.Essentials.Browser: records the address the app asked to open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Opens nothing, ignores the options and returns true, unlike Xamarin.Essentials, which
    /// launches the device browser.
    /// </summary>
    public enum BrowserLaunchMode { SystemPreferred = 0 }

    public enum BrowserTitleMode { Show = 1 }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri), new BrowserLaunchOptions());
        public static Task OpenAsync(string uri, BrowserLaunchOptions options) => OpenAsync(new Uri(uri), options);
        public static Task OpenAsync(Uri uri) => OpenAsync(uri, new BrowserLaunchOptions());

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            EssentialsHost.Record("browser: " + uri.OriginalString);
            return Task.FromResult(true);
        }
    }
}
