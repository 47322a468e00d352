/*
 * Collects a diabetic risk form for the selected patient and saves it as a patient observation.
 * The constructor binds a default record to the page, and saving serializes that record into the
 * observation, posts it, stores it on the shared observation state and then returns to the
 * previous page.
 */
using System;
using LUMISOFT.MyWellnessPortal.Model;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddDiabeticRisk : ContentPage
    {
		public DiabeticRisk CurrentDiabeticRisk { get; private set; }
		private async void OnCancel(System.Object sender, EventArgs e)
		{
			await this.Navigation.PopAsync();
		}

		private async void BtnSave_Clicked(System.Object sender, EventArgs e)
		{
			await SaveDiabeticRisk();
		}

		public AddDiabeticRisk()
        {
			InitializeComponent();
			// Yes/no answers start as false, and the reading date starts at the current UTC time.
			CurrentDiabeticRisk = new DiabeticRisk
			{
				PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
				SisterBrotherDiabetes = false,
				BloodPressure = false,
				ReadingDate = DateTime.UtcNow,
				PhysicallyActive = false,
				GestationalDiabetese = false

			};
			BindingContext = CurrentDiabeticRisk;
        }
		private async System.Threading.Tasks.Task SaveDiabeticRisk()
		{
			try
			{
				// The whole form travels as JSON in ExtensionData, and the same resource type
				// value is also passed to Post.
				var observations = new PatientObservation
				{
					PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
					ResourceTypeID = 19,
					ReadingDate = DateTime.UtcNow,
					LastUpdateDateTime = DateTime.UtcNow,
					EntrySource = "Mobile",
					AppID = Guid.NewGuid(),
					ExternalID = Guid.NewGuid().ToString(),
					ExtensionData = JsonConvert.SerializeObject(CurrentDiabeticRisk)
				};
				await MyWellness.VMPatientStatic.Post(19, observations, observations.AppID, "PatientObservations");
				// Runs only if Post did not throw, so after a failed save the shared state is
				// unchanged and the page stays open behind the alert.
				MyWellness.VmObservationStatic.CurrentDiabeticRisk = CurrentDiabeticRisk;
				await this.Navigation.PopAsync();
			}
			catch (Exception)
			{
				await DisplayAlert("Error", "Unable to save the diabetic risk. Please try again.", "OK");
			}
		}
	}
}
