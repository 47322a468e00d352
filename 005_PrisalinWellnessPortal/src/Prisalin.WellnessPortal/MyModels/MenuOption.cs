namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// Model for MenuOption
    /// </summary>
    public class MenuOption
    {
        /// <summary>
        /// Get and set menu icon
        /// </summary>
        public string MenuImage { get; set; }
        /// <summary>
        /// Get and set menu name
        /// </summary>
        public string Name { get; set; }
    }
}
