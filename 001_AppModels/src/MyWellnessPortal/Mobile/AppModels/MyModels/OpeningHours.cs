namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public class OpeningHours
    {
        /// <summary>
        /// No JsonProperty here, so the name itself must stay open_now.
        /// </summary>
        public bool open_now { get; set; }
    }
}
