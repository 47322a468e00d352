using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Reply of the geocoding service (reverse geocode of the device's location)
    /// </Detail>
    public class GeoCodeLocation
    {
        public List<Result> Results { get; set; }
        public string status { get; set; }

        public class Result
        {
            public string formatted_address { get; set; }
            public string place_id { get; set; }
            public Geometry geometry { get; set; }
            public List<string> types { get; set; }
        }
    }
}
