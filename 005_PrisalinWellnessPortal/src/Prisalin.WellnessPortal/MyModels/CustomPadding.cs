using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// CustomPadding class
    /// </Detail>
    public class CustomPadding
    {
        /// <Detail>
        /// Pads, its a thickness property
        /// </Detail>
        public Thickness Pads { get; set; }
    }
}
