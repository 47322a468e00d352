namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public class AvailableValue
    {
        public string Label { get; set; }
        /// <summary>
        /// Untyped value; callers must cast it back to its real type.
        /// </summary>
        public object Value { get; set; }
    }
}
