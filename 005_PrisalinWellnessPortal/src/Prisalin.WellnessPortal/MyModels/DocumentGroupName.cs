namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// DocumentGroupName dlass
    /// </Detail>
    public class DocumentGroupName
    {
        /// <Detail>
        /// Group name of Document or report
        /// </Detail>
        public string GroupName { get; set; }
    }
}
