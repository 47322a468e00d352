namespace PrisalinGo.MyModels.Res
{
    /// <Detail>
    /// Error message class
    /// </Detail>
    public class ErrorMessage
    {
        /// <Detail>
        /// Successful property
        /// </Detail>
        public bool successful { get; set; }

        /// <Detail>
        /// Error message property
        /// </Detail>
        public string errorMessage { get; set; }

        /// <Detail>
        /// Response detail
        /// </Detail>
        public object response { get; set; }
    }
}
