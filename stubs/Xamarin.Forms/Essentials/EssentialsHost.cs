// Stand-in for Xamarin.Essentials: what the host sets (the location) and reads (the requests the app made).
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class EssentialsHost
    {
        public static Location CurrentLocation { get; set; }
        public static List<string> Requests { get; } = new List<string>();

        internal static void Record(string request)
        {
            lock (Requests) Requests.Add(request);
        }
    }
}
