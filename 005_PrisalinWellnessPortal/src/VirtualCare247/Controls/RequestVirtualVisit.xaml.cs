/*
 * Builds a view that, on each construction, clears a shared static provider patient list and
 * resets the shared nursing view model's wizard before binding to that view model.
 */
using Syncfusion.XForms.Shimmer;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;

namespace VirtualCare247.Controls
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class RequestVirtualVisit : ContentView
    {
        public RequestVirtualVisit()
        {
            InitializeComponent();
            LUMISOFT.MyWellnessPortal.MyWellness.VMProviderStatic.ProvidersPatientList.Clear();
            ZenbeNix.App.NursingViewModelStatic.Resetwizard();
            // Binding comes after the reset, so the view starts from the reset wizard state.
            this.BindingContext = ZenbeNix.App.NursingViewModelStatic;
        }
    }
}
