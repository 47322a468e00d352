namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// LoginCredentialsApiModel class
    /// </Detail>
    public class LoginCredentialsApiModel
    {
        /// <Detail>
        /// UsernameORPassword string
        /// </Detail>
        public string UsernameOrEmail { get; set; }
        /// <Detail>
        /// Password string
        /// </Detail>
        public string Password { get; set; }
    }
}
