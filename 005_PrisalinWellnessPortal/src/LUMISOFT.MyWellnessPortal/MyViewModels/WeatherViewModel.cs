/*
 * Fetches the current weather from the service at WeatherURI, by coordinates or by city name. It
 * copies the temperature, the place name and the first condition description into bindable
 * properties, then returns the parsed result. Both entry points build a query string for
 * GetWeatherAsync, which returns null and leaves the properties unchanged when the status is not a
 * success or no weather entry comes back.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace LUMISOFT.MyWellnessPortal.MyViewModels
{
    /// <summary>
    /// The weather shown on the welcome screen, from the weather service (WeatherURI) by location or city.
    /// </summary>
    public class WeatherViewModel : BaseViewModel
    {
        public static string WeatherURI { get; set; } = "https://api.openweathermap.org";
        public static string WeatherKey { get; set; } = "";

        string _Temp, _Name, _Condition;
        public string Temp { get => _Temp; set { _Temp = value; OnPropertyChanged(nameof(Temp)); } }
        public string Name { get => _Name; set { _Name = value; OnPropertyChanged(nameof(Name)); } }
        public string Condition { get => _Condition; set { _Condition = value; OnPropertyChanged(nameof(Condition)); } }
        public Xamarin.Essentials.Location Location { get; set; }

        /// <summary>
        /// Only GetWeatherFromLocation changes this field, so a city lookup uses the units of the
        /// last location lookup, or imperial before any.
        /// </summary>
        Units units = Units.Imperial;

        public Task<WeatherRoot> GetWeatherFromLocation(double latitude, double longitude, Units units)
        {
            this.units = units;
            // Invariant culture keeps a dot as the decimal separator, as in lat=40.7&lon=-74.0,
            // whatever the device locale.
            return GetWeatherAsync(string.Format(CultureInfo.InvariantCulture, "lat={0}&lon={1}", latitude, longitude));
        }

        public Task<WeatherRoot> GetWeather(string city) => GetWeatherAsync("q=" + Uri.EscapeDataString(city));

        async Task<WeatherRoot> GetWeatherAsync(string query)
        {
            var unitName = units == Units.Imperial ? "imperial" : "metric";
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync($"{WeatherURI}/data/2.5/weather?{query}&units={unitName}&appid={WeatherKey}");
                if (!response.IsSuccessStatusCode)
                    return null;
                var weather = JsonConvert.DeserializeObject<WeatherRoot>(await response.Content.ReadAsStringAsync());
                if (weather == null || weather.Weather.Count == 0)
                    return null;
                // The "0" format rounds to a whole number, so 72.6 with imperial units gives
                // "73°F".
                Temp = string.Format("{0:0}°{1}", weather.MainWeather?.Temperature, units == Units.Imperial ? "F" : "C");
                Name = weather.Name;
                Condition = weather.Weather[0].Description;
                return weather;
            }
        }
    }
}
