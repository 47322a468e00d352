using System.ComponentModel.DataAnnotations;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// RegisterCredentialsApiModel class
    /// </Detail>
    public class RegisterCredentialsApiModel : BindableObject
    {
        /// <Detail>
        /// Email property
        /// </Detail>
        [Display(Name = "Email")]
        [Required]
        public string Email { get; set; }
        /// <Detail>
        /// Private field for Password
        /// </Detail>
        private string _Password;
        /// <summary>
        /// In the message, {0} is the display name and {2} is MinimumLength, so it reads "The
        /// Password must be at least 6 characters long." The maximum is 100 characters.
        /// </summary>
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        [Required]
        [Display(Name = "Password")]
        [DataType(DataType.Password)]
        /// <Detail>
        /// Password property
        /// </Detail>
        public string Password { get { return _Password; } set { _Password = value; OnPropertyChanged("Password"); } }
        /// <Detail>
        /// Private field for ConfirmPassword
        /// </Detail>
        private string _ConfirmPassword;
        /// <summary>
        /// Compare checks this value against the Password property by name, so renaming Password
        /// must update this string.
        /// </summary>
        [Display(Name = "Confirm password")]
        [DataType(DataType.Password)]
        [Compare("Password", ErrorMessage = "The password and confirmation password do not match.")]
        /// <Detail>
        /// Confirm password property
        /// </Detail>
        public string ConfirmPassword { get { return _ConfirmPassword; } set { _ConfirmPassword = value; OnPropertyChanged("ConfirmPassword"); } }
        /// <summary>
        /// Username carries no validation attributes and raises no change notification, unlike
        /// Password.
        /// </summary>
        public string Username { get; set; }
    }
}
