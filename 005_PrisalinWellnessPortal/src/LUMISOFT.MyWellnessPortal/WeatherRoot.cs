/*
 * Maps the weather service's JSON onto three classes through JsonProperty names: the place name, a
 * list of conditions and a "main" block carrying the temperature.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// A weather report as the weather service answers it.
    /// </summary>
    public class WeatherRoot
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The initializer leaves an empty list when the answer has no "weather" key.
        /// </summary>
        [JsonProperty("weather")]
        public List<WeatherCondition> Weather { get; set; } = new List<WeatherCondition>();

        /// <summary>
        /// Null when the answer has no "main" block.
        /// </summary>
        [JsonProperty("main")]
        public WeatherMain MainWeather { get; set; }
    }

    public class WeatherCondition
    {
        [JsonProperty("main")]
        public string Main { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }
    }

    public class WeatherMain
    {
        [JsonProperty("temp")]
        public double Temperature { get; set; }
    }
}
