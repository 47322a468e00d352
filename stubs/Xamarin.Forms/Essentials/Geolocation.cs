// Stand-in for Xamarin.Essentials location features: the position and placemarks come from EssentialsHost, maps are recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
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

    public class Placemark
    {
        public Location Location { get; set; }
    }

    public static class Geocoding
    {
        // The placemarks the host set at the known point nearest to (latitude, longitude); none when no placemark has a location.
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
        {
            var known = EssentialsHost.Placemarks.Where(p => p?.Location != null).ToList();
            if (known.Count == 0) return Task.FromResult(Enumerable.Empty<Placemark>());
            Func<Placemark, double> distance = p =>
                Math.Pow(p.Location.Latitude - latitude, 2) + Math.Pow(p.Location.Longitude - longitude, 2);
            var nearest = known.Min(distance);
            return Task.FromResult<IEnumerable<Placemark>>(known.Where(p => distance(p) == nearest).ToList());
        }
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
