/*
 * Describes one app event record with lowercase JSON keys. The constructor fills in the time, a
 * fresh id, the source and the location, so callers only set the user, description and type.
 */
using LUMISOFT.MyWellnessPortal;
using System;
using Newtonsoft.Json;
namespace Prisalin.WellnessPortal.MyModels
{
    public class EventLogger
    {
        /// <summary>
        /// The timestamp is taken in UTC. AppID is a new Guid for each instance, and
        /// EventLoggerStorage uses it as the LiteDB key and as the match when deleting.
        /// </summary>
        public EventLogger()
        {
            EventDatetTime = DateTime.UtcNow;
            UserType = "PATIENT";
            AppID = Guid.NewGuid();
            EventSource = "MOBILE";
            AppName = MyWellness.AppMode.AppType.ToString();
            // Without a current location, Lat and Lng stay null.
            if (MyWellness.MyLocation != null)
            {
                Lat = MyWellness.MyLocation.Latitude;
                Lng = MyWellness.MyLocation.Longitude;
            }
        }

        [JsonProperty("appname")]
        public string AppName { get; set; }

        [JsonProperty("appid")]
        public Guid AppID { get; set; }

        [JsonProperty("eventdatetime")]
        public DateTime? EventDatetTime { get; set; }

        [JsonProperty("userid")]
        public long UserID { get; set; }

        [JsonProperty("usertype")]
        public string UserType { get; set; }

        [JsonProperty("lat")]
        public double? Lat { get; set; }

        [JsonProperty("lng")]
        public double? Lng { get; set; }

        [JsonProperty("eventdescription")]
        public string EventDescription { get; set; }

        [JsonProperty("eventtype")]
        public int EventType { get; set; }

        [JsonProperty("eventsource")]
        public string EventSource { get; set; }
    }



}
