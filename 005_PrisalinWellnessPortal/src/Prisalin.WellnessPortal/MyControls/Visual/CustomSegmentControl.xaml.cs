/*
 * Subclasses Syncfusion's SfSegmentedControl so its settings can come from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomSegmentControl : Syncfusion.XForms.Buttons.SfSegmentedControl
    {
        public CustomSegmentControl()
        {
            // Loads the paired XAML, so properties declared there are applied to this control.
            InitializeComponent();
        }
    }
}
