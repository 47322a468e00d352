using System.ComponentModel.DataAnnotations;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Forgot Password View Model
    /// </Detail>
    public class ForgotPasswordViewModel
    {
        /// <Detail>
        /// Email Property
        /// </Detail>
        public string Email { get; set; }

    }
}
