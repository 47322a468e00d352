/*
 * Profile details view that composes the selected patient's full name, then binds to the shared
 * static patient view model.
 */
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.My_Templates.My_Profile
{
    public partial class CtrlMyProfileDetails
    {
        
        public CtrlMyProfileDetails()
        {
            InitializeComponent();
            // Last name first: "Smith" and "Anna" give "Smith Anna", set before binding so the
            // view reads it.
            MyWellness.VMPatientStatic.SelectedPatient.PatientFullName = MyWellness.VMPatientStatic.SelectedPatient.LastName + " " + MyWellness.VMPatientStatic.SelectedPatient.FirstName;
            BindingContext = MyWellness.VMPatientStatic;
        }
    }
}
