/*
 * Xamarin.Forms view for exercise history; its bindings read the static observation view model,
 * and its click handler opens an add or edit flow for exercise status.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.SocialHxTemplate {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExcerciseTemplate : ContentView {
        
        private void OnExerciseClick(object sender, EventArgs e)
        {

            // No current exercise status means nothing to edit yet, so the add command runs
            // instead.
            if (LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentExcerciseStatus == null)
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.AddCommand
                    .Execute(Enums.BindingModelType.ExerciseStatus);
            }
            else
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.
                    Edit(Enums.BindingModelType.ExerciseStatus, LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentExcerciseStatus);
            }
        }
        public ExcerciseTemplate() {
            this.InitializeComponent();
            // Assigned after InitializeComponent, binding the loaded view to the static view
            // model.
            this.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic;
        }
    }
}
