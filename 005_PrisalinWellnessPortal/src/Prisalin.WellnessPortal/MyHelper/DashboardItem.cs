namespace Prisalin.WellnessPortal.MyHelper
{
    /// <summary>
    /// A tile of the main dashboard: its caption and the name of the page (and picture) it opens.
    /// </summary>
    public class DashboardItem
    {
        public string DisplayName { get; set; }
        public string PictureURL { get; set; }
    }
}
