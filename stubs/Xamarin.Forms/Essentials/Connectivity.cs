// Stand-in for Xamarin.Essentials.Connectivity: the host always has internet access.
namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown = 0, Internet = 4 }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }
}
