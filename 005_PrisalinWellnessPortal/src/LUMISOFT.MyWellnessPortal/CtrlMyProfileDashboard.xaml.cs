/*
 * Builds a dashboard tile from its compiled XAML, then sets its binding context to
 * MyWellness.VMPatientStatic so that the XAML's bindings read from that object.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;



namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CtrlMyProfileDashboard : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public CtrlMyProfileDashboard()
        {
            InitializeComponent();
            this.BindingContext = MyWellness.VMPatientStatic;
        }
    }
}
