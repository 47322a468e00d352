// Stand-in for Xamarin.Essentials.PhoneDialer and Clipboard: records the number dialled and the text copied.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            EssentialsHost.Record("dial: " + number);
        }
    }

    public static class Clipboard
    {
        public static Task SetTextAsync(string text)
        {
            // Only recorded; no clipboard text is kept to read back.
            EssentialsHost.Record("clipboard: " + text);
            return Task.CompletedTask;
        }
    }
}
