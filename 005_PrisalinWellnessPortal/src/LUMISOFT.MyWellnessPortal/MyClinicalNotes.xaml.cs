/*
 * Code-behind for a view that holds LabAssessmentPlan items, with one handler for tapping a list
 * item and one for a button whose BindingContext carries the plan.
 */
using LUMISOFT.MyWellnessPortal.My_Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyClinicalNotes : ContentView
    {
        public MyClinicalNotes()
        {
            InitializeComponent();
        }

        private async void CtrlDocuments_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var plan = (LabAssessmentPlan)e.Item;
            }
            catch
            {
                return;
            }
        }

        private async void BtnShowDetails_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a Button, or a context that is not a plan, makes this line
                // throw, and the bare catch turns that into a quiet return.
                var plan = (LabAssessmentPlan)(sender as Button).BindingContext;
            }
            catch
            {
                return;
            }
        }
    }
}
