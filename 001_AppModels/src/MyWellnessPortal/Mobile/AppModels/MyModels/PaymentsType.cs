using System.Drawing;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    #region Payment
    public class PaymentsType
    {
        public string PaymentType { get; set; }
        public string PaymentFrom { get; set; }
        public string ItemStatus { get; set; }
        /// <summary>
        /// System.Drawing.Color rather than Xamarin.Forms.Color; it reads Color.Empty until
        /// assigned.
        /// </summary>
        public System.Drawing.Color ItemColor { get; set; }
    }
    #endregion
}
