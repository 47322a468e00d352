namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Symptom Result class
    /// </Detail>
    public class SymptonResult
    {
        /// <Detail>
        /// Display Name property
        /// </Detail>
        public string DisplayName { get; set; }
    }
}
