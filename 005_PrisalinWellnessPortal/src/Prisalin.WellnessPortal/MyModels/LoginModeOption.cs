namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Login Mode Option class
    /// </Detail>
    public class LoginModeOption
    {
        /// <Detail>
        /// Name property
        /// </Detail>

        public string Name { get; set; }
    }
}
