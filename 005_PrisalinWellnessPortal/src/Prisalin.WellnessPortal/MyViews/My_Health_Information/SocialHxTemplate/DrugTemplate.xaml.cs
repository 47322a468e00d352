/*
 * Shows drug-use status bound to the shared static observation model, and on click either starts a
 * new drug-substance entry or edits the one already recorded.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.SocialHxTemplate
{
    using Prisalin.WellnessPortal.Enums;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrugTemplate : ContentView
    {
        public DrugTemplate()
        {
            InitializeComponent();
            // The context is the static instance read at construction, so every DrugTemplate built
            // while it is unchanged shares the same state.
            this.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic;
        }


        void OnDrugClicked(object sender, EventArgs e)
        {
            // A null CurrentDrugStatus means nothing is recorded yet, so it adds rather than
            // edits.
            if (LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentDrugStatus == null)
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.DrugSubstance);
            }
            else
            {
                LUMISOFT.MyWellnessPortal.MyWellness.VMPatientObservationStatic.Edit(BindingModelType.DrugSubstance, LUMISOFT.MyWellnessPortal.MyWellness.VmObservationStatic.CurrentDrugStatus);
            }
        }

    }

   

}
