/*
 * A view showing smoking status bound to a shared static observation model; its click handler adds
 * a new smoking status entry when none exists, otherwise edits the current one.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.SocialHxTemplate {
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SmokingTemplate : global::Xamarin.Forms.ContentView {
        
        public SmokingTemplate() {
            this.InitializeComponent();
            // Every instance binds to the same static object, so all copies show the same state.
            this.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic;
        }
        
        private void OnSmokingClicked(object sender, System.EventArgs e) {
            
            // A null status takes the add path; the return keeps Edit from also running.
            if((LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentSmokingStatus == null))
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.SmokingStatus);
                return;
            }
            // The existing status is passed so the edit starts from the current record.
            LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.Edit(Prisalin.WellnessPortal.Enums.BindingModelType.SmokingStatus, LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentSmokingStatus);
        }
    }
}
