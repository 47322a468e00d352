/*
 * Shows the selected patient's address in a tile, joining the two address lines into one value on
 * the shared patient and binding the view to it.
 */
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientProfileAddress : MyControls.TileContentView
    {
        public PatientProfileAddress()
        {
            InitializeComponent();
            // This writes to the shared patient object. If AddressLine2 is null, the result is
            // AddressLine1 followed by a trailing newline.
            VMPatientStatic.SelectedPatient.PatientAddress = VMPatientStatic.SelectedPatient.AddressLine1 + "\n" + VMPatientStatic.SelectedPatient.AddressLine2;
            // The binding is set after the join, so the bindings first read the joined address.
            BindingContext = VMPatientStatic.SelectedPatient;
        }
       

        
    }
}
