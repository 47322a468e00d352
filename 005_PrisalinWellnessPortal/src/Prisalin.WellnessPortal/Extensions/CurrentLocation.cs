/*
 * Supplies the device location and reverse-geocoded place data. GetCurrentPosition fills the
 * shared static MyWellness.MyLocation and prompts the user to open settings when location is
 * unavailable. The other methods only work once that cache is set and return null until then, so
 * GetCurrentPosition has to run first. The three lookup methods catch every exception and return
 * null.
 */
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyModels;
using static Prisalin.WellnessPortal.MyModels.GeoCodeLocation;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Location = Xamarin.Essentials.Location;
using ZenbeNix;

namespace Prisalin.WellnessPortal.Extensions
{
	public static class CurrentLocation
	{
		static Location position;

        /// <summary>
        /// Geocodes the given coordinates, not the cached ones. MyLocation only gates the call, so
        /// this returns null until a position has been cached. Returns the first placemark, or null
        /// when there is none.
        /// </summary>
        public static async Task<Placemark> GetPlaceInformation(double Lat, double Lng)
        {
            try
            {
                if (LUMISOFT.MyWellnessPortal.MyWellness.MyLocation != null)
                {
                    var placemarks = await Geocoding.GetPlacemarksAsync(Lat, Lng);

                    return placemarks?.FirstOrDefault();
                }

                return null;
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                return null;
            }
            catch (PermissionException pEx)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Calls the Google geocoding JSON endpoint with the cached coordinates and the configured
        /// key, and returns the first result. Any exception, whether from the request, the parse,
        /// or a null Results list, is swallowed and gives null.
        /// </summary>
        public static async Task<Result> GetLocationAddress()
        {
            try
            {
                if (LUMISOFT.MyWellnessPortal.MyWellness.MyLocation != null)
                {
                    using (HttpClient client = new HttpClient())
                    {
                        string Url = $"{LUMISOFT.MyWellnessPortal.MyWellness.GoogleMapsURI}/maps/api/geocode/json?latlng={LUMISOFT.MyWellnessPortal.MyWellness.MyLocation.Latitude},{LUMISOFT.MyWellnessPortal.MyWellness.MyLocation.Longitude}&sensor=false&key={LUMISOFT.MyWellnessPortal.MyWellness.GoogleKey}";
                        HttpResponseMessage response = await client.GetAsync(Url);
                        string content = await response.Content.ReadAsStringAsync();
                        GeoCodeLocation res = JsonConvert.DeserializeObject<GeoCodeLocation>(content);
                        return res.Results.FirstOrDefault();
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Works like the overload above but geocodes the cached MyLocation coordinates.
        /// </summary>
        public static async Task<Placemark> GetPlaceInformation()
        {
            try
            {
                if (LUMISOFT.MyWellnessPortal.MyWellness.MyLocation != null)
                {
                    var placemarks = await Geocoding.GetPlacemarksAsync(LUMISOFT.MyWellnessPortal.MyWellness.MyLocation.Latitude, LUMISOFT.MyWellnessPortal.MyWellness.MyLocation.Longitude);

                    return placemarks?.FirstOrDefault();
                }

                return null;
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                return null;
            }
            catch (PermissionException pEx)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static string LocationServiceError { get; set; }
		/// <summary>
		/// Set to true when a position is obtained and to false when the lookup throws anything
		/// other than FeatureNotSupportedException, which leaves it unchanged.
		/// </summary>
		public static bool LocationEnabled { get; set; }


		/// <summary>
		/// Returns the cached MyLocation when it is set. Otherwise it tries the last known position
		/// first, then a fresh fix at medium accuracy with a 10 second timeout, and caches
		/// whichever succeeds.
		/// </summary>
		public static async Task<Location> GetCurrentPosition()
		{
            if (LUMISOFT.MyWellnessPortal.MyWellness.MyLocation == null)
            {
                try
                {
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));
                    var location = await Geolocation.GetLastKnownLocationAsync();

                    if (location == null)
                    {
                        var position = await Geolocation.GetLocationAsync(request);
                        if (position != null)
                        {
                            LocationEnabled = true;
                        }
                        if (position != null)
                        {
                            // The cache gets a new Location holding only latitude and longitude,
                            // while the full fix is returned to the caller.
                            LUMISOFT.MyWellnessPortal.MyWellness.MyLocation = new Xamarin.Essentials.Location(position.Latitude, position.Longitude);
                            return position;
                        }
                          
                    }
                    else
                    {
                        LocationEnabled = true;
                        LUMISOFT.MyWellnessPortal.MyWellness.MyLocation = location;
                    }

                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // An unsupported device gets no prompt and returns null.
                    return null;
                }
                catch (FeatureNotEnabledException fneEx)
                {
                    LocationEnabled = false;
                    // Accepting opens the app settings through the platform IAppSettingsHelper and
                    // returns null. Declining falls through to the final return, which yields the
                    // still-empty cache.
                    var confirm = await App.Current.MainPage.DisplayAlert("Please Allow Access", "Your current location allows us to  provide you certain features like local weather on welcome screen and availability of nearest doctors for virtual visit.", "Open Settings", "Later");
                    if (confirm)
                    {
                        DependencyService.Get<IAppSettingsHelper>().OpenAppSettings();
                        return null;
                    }

                }
                catch (PermissionException pEx)
                {
                    LocationEnabled = false;
                    var confirm = await App.Current.MainPage.DisplayAlert("Please Allow Access", "Your current location allows us to  provide you certain features like local weather on welcome screen and availability of nearest doctors for virtual visit.", "Open Settings", "Later");
                    if (confirm)
                    {
                        DependencyService.Get<IAppSettingsHelper>().OpenAppSettings();
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception is handled the same way as a disabled or denied
                    // location.
                    LocationEnabled = false;
                    var confirm = await App.Current.MainPage.DisplayAlert("Please Allow Access", "Your current location allows us to  provide you certain features like local weather on welcome screen and availability of nearest doctors for virtual visit.", "Open Settings", "Later");
                    if (confirm)
                    {
                        DependencyService.Get<IAppSettingsHelper>().OpenAppSettings();
                        return null;
                    }
                }
            }
			// Also reached when both lookups return null, so the result is null.
			return LUMISOFT.MyWellnessPortal.MyWellness.MyLocation;
		}
	}
}
