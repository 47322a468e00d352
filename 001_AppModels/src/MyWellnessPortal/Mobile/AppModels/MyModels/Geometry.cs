namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal (Google Places `geometry`).
    /// </summary>
    public class Geometry
    {
        public GeometryPoint Location { get; set; }
    }

    public class GeometryPoint
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}
