namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Lab Document Details class
    /// </Detail>
    public class LabDocumentDetails
    {
        /// <Detail>
        /// Lab Document Detail property
        /// </Detail>
        public string Description { get; set; }
        /// <Detail>
        /// object type of date
        /// </Detail>
        public object Date { get; set; }
        /// <Detail>
        /// AssessmentplanHtml property
        /// </Detail>
        public string AssessmentPlanHtml { get; set; }
        /// <Detail>
        /// Code property
        /// </Detail>
        public string Code { get; set; }
        /// <Detail>
        /// Code system property
        /// </Detail>
        public string CodeSystem { get; set; }
        /// <Detail>
        /// Codesystem name property
        /// </Detail>
        public string CodeSystemName { get; set; }
    }
}
