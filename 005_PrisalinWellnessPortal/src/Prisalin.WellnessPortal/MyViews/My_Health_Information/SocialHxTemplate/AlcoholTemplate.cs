/*
 * Shows the alcohol section of social history, bound to a shared static observation view model; a
 * tap either adds a new alcohol status or edits the current one.
 */
using Xamarin.Forms;
namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.SocialHxTemplate
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AlcoholTemplate : global::Xamarin.Forms.ContentView
    {
        public AlcoholTemplate()
        {
            InitializeComponent();
            // Every instance binds to the same static view model, so all copies show the same
            // alcohol status.
            base.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic;
        }

        void OnAlcoholClick(object sender, System.EventArgs e)
        {
            // No current status means nothing is recorded yet, so add; otherwise edit the existing
            // record.
            if (LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentAlcoholStatus == null)
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.AlcoholStatus);
            }
            else
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.Edit(Prisalin.WellnessPortal.Enums.BindingModelType.AlcoholStatus, LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentAlcoholStatus);
            }

        }
    }
}
