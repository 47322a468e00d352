namespace Prisalin.WellnessPortal.MyModels.Common
{
    /// <summary>
    /// Model for Countries Names
    /// </summary>
    public static class Countries
    {
        /// <summary>
        /// Get or Set US Country Name
        /// </summary>
        public static string UnitedStates { get; set; } = "United States";
        /// <summary>
        /// Get or Set Pakistan Country Name
        /// </summary>
        public static string Pakistan { get; set; } = "Pakistan";
    }
}
