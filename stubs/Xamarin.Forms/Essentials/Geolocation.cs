// Stand-in for Xamarin.Essentials location features: the position comes from EssentialsHost, no place is known at it,
// maps are recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Location calls return EssentialsHost's position at once with no permission check.
    /// Xamarin.Essentials throws PermissionException when location access is denied. Map.OpenAsync
    /// launches no map app.
    /// </summary>
    public class Location
    {
        public Location() { }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        internal string Text => Latitude.ToString(CultureInfo.InvariantCulture) + "," + Longitude.ToString(CultureInfo.InvariantCulture);
    }

    public enum GeolocationAccuracy { Medium = 3 }

    public class GeolocationRequest
    {
        // No device: accuracy and timeout do not change the answer.
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(EssentialsHost.CurrentLocation);
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(EssentialsHost.CurrentLocation);
    }

    public class Placemark { }

    public static class Geocoding
    {
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) => Task.FromResult(Enumerable.Empty<Placemark>());
    }

    public enum NavigationMode { Driving = 3 }

    public class MapLaunchOptions
    {
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location) => OpenAsync(location, null);

        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            if (location == null) throw new ArgumentNullException(nameof(location));
            var mode = options == null ? "" : " (" + options.NavigationMode + ")";
            EssentialsHost.Record("map: " + location.Text + mode);
            return Task.CompletedTask;
        }
    }
}
