/*
 * Displays a patient template whose button loads the bound patient and, if that succeeds, opens
 * the dashboard.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DemographicTemplate : ContentView
    {
        public DemographicTemplate()
        {
            InitializeComponent();
        }

        async void OnLauncALDANIX_Clicked(object sender, EventArgs e)
        {
            // The template expects a patient-list row as its binding context.
            var getPatient = BindingContext as MyModels.View_PatientList_With_Visit;
            var result = await LUMISOFT.MyWellnessPortal.MyWellness.VMPracticeUserStatic.OnLoadPatient(getPatient.PatientDemographicsID);
            // On a false result nothing is pushed, so the user stays on the current page.
            if (result)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new LUMISOFT.MyWellnessPortal.MainDashboard(true));
            }

        }
    }
}
