/*
 * Page base type that derives from AnimationPage without adding any behaviour.
 */
using FormsControls.Base;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class AnimationContentPage : AnimationPage
    {
        public AnimationContentPage() : base()
        {    }
    }
}
