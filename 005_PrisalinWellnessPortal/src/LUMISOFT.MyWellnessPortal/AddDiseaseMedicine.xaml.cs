/*
 * Shows the patient's medications in a list whose row template depends on the disease type given,
 * with a Close toolbar button that pops the page.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class AddDiseaseMedicine: ContentPage
    {
        public AddDiseaseMedicine(string DiseaseType)
        {
            InitializeComponent();

            // Only an exact, case-sensitive match counts; any other value, null included, gets the
            // diabetic template.
            if (DiseaseType=="Hypertension")
            {
                MyDiseaseListView.ItemTemplate = new DataTemplate(typeof(Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates.HypertesionTemplate));
            }
            else
            {
                MyDiseaseListView.ItemTemplate = new DataTemplate(typeof(Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates.DiabeticTemplate));
            }

            MyDiseaseListView.ItemsSource = MyWellness.VMPatientHealthStatic.PatientHealth.Medication;

            this.ToolbarItems.Add(new ToolbarItem { Text = "Close", Priority = 1, Command = new Command(
                () =>
                {
                    // The returned task is not awaited, so the command returns before the pop
                    // finishes.
                    Navigation.PopAsync();
                })
            });
        }
    }
}
