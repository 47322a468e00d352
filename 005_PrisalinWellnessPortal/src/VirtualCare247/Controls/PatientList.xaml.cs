/*
 * On construction, fills the list view with the patient list from a shared provider, called with
 * argument 1, after resetting a shared wizard, with a shimmer active while the load runs.
 */
using System;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using static ZenbeNix.App;

namespace VirtualCare247.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientList : ContentView
    {
        public PatientList()
        {
            InitializeComponent();
            // The task is discarded, so the constructor returns before the list has loaded.
            _ = LoadPatientList();
        }
        private async Task LoadPatientList()
        {
            Shimmer.IsActive = true;
            NursingViewModelStatic.Resetwizard();
            listView.ItemsSource = await VMProviderStatic.GetPatientList(1);
            Shimmer.IsActive = false;
        }
    }
}
