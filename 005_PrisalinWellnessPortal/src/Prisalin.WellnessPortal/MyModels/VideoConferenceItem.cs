using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Video Conference Item class
    /// </Detail>
    public class VideoConferenceItem
    {
        /// <Detail>
        /// Image Button
        /// </Detail>
        public ImageButton Menu { get; set; }
    }
}
