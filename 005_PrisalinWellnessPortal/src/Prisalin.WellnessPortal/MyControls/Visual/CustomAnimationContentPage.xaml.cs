/*
 * XAML-defined page that derives from AnimationContentPage and loads its compiled markup when
 * constructed.
 */
using FormsControls.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class  CustomAnimationContentPage: AnimationContentPage
    {
        public CustomAnimationContentPage() : base()
        {
            InitializeComponent();
        }
    }
}
