/*
 * A Syncfusion SfButton subclass whose content and styling are declared in its compiled XAML
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Border;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircleImageButton : Syncfusion.XForms.Buttons.SfButton
    {
        public CircleImageButton()
        {
            // Builds the button from that markup; any later constructor code depends on this
            // running first.
            InitializeComponent();
        }
    }
}
