/*
 * Shows patient insurance details bound to shared patient health data, and its button passes the
 * Insurance model type to a shared Add call.
 */
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Prisalin.WellnessPortal.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LUMISOFT.MyWellnessPortal.Model;

namespace Prisalin.WellnessPortal.MyViews.My_Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientInsuranceTile : MyControls.TileContentView
    {
        public PatientInsuranceTile()
        {
            InitializeComponent();

          
            // Each tile binds to the same statically reached PatientHealth object, not to its own
            // instance.
            BindingContext = VMPatientHealthStatic.PatientHealth;
        }

        private void SfButton_Clicked(object sender, System.EventArgs e)
        {
            // The Insurance value tells the shared Add routine which model type this tile is
            // asking for.
            VMPatientObservationStatic.Add(BindingModelType.Insurance);
        }
    }
}
