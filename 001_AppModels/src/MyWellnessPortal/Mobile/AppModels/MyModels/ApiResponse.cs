namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public class ApiResponse
    {
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Only null means success; an empty ErrorMessage still counts as failure.
        /// </summary>
        public bool Successful => ErrorMessage == null;
    }
}
