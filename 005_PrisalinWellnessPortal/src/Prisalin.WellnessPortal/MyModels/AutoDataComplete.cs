namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// An entry of the find-a-doctor auto-complete lists
    /// </Detail>
    public class AutoDataComplete
    {
        public string DisplayField { get; set; }
    }
}
