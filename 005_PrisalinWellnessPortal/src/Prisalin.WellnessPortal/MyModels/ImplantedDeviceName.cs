namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// ImplantedDeviceName class
    /// </Detail>
    public class ImplantedDeviceName
    {
        /// <Detail>
        /// NavigationIcon property
        /// </Detail>
        public string NavigationIcon { get; set; }
        /// <Detail>
        /// DeviceName property
        /// </Detail>
        public string DeviceName { get; set; }
    }
}
