/*
 * Shows a tappable list of patient educational resources and opens a details page for the chosen
 * one. A tap, or a button press, first stores the item as the selected resource in the shared
 * static view model, and only then is ReadMore called, because ReadMore reads the item back from
 * there. ReadMore also uses the selected patient's language name to pick a language code for the
 * details page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
	public partial class SummaryTile : ContentView
	{
		void OnViewReport(object sender, System.EventArgs e)
		{
			// The resource comes from the pressed button's binding context, not from the list
			// selection.
			MyWellness.VMPatientEducationalResourceStatic.SelectedPatientEducationalResource = (sender as Button).BindingContext as PatientEducationalResource;
			ReadMore();
		}

		private async Task ReadMore()
		{
			try
			{
				// Without a patient language name nothing opens.
				if (MyWellness.VMPatientStatic.SelectedPatient.LanguageName != null)
				{
					var eduData = MyWellness.VMPatientEducationalResourceStatic.SelectedPatientEducationalResource;

                    // Matches by language name; if nothing matches, masterlang stays a new
                    // LanguageList.
                    var pinfo = MyWellness.VMPatientEducationalResourceStatic.Languages.Where(en => en.LanguageName == MyWellness.VMPatientStatic.SelectedPatient.LanguageName);

                    LanguageList masterlang = new LanguageList();

                    string langcode = "en";
                    if (pinfo.Any())
                    {
                        masterlang = pinfo.FirstOrDefault();
                    }

                    // With a description, the details page gets the diagnostic code, "Drug" when
                    // ReferenceTypeid is 1 or "Problem" for any other value, the language code and
                    // the description. Otherwise only the null description is passed.
                    if (eduData.Description != null)
					    await Navigation.PushAsync(new SummaryDetails(eduData.DiagnosticCode,eduData.ReferenceTypeid == 1 ? "Drug" : "Problem", masterlang.LanguageCode, eduData.Description));
                    else
                        await Navigation.PushAsync(new SummaryDetails(eduData.Description));
                }
			}
			catch
			{ }
		}

		public SummaryTile(ObservableCollection<PatientEducationalResource> resourceList)
		{
			InitializeComponent();
			CtrlDocuments.ItemsSource = resourceList;
			CtrlDocuments.ItemTapped += (object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
			{
				// Clears the selection on each tap.
				CtrlDocuments.SelectedItem = null;
				// Without internet access, the tap is ignored.
				if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
				{
					return;
				}
				else
				{
					MyWellness.VMPatientEducationalResourceStatic.SelectedPatientEducationalResource = e.ItemData as PatientEducationalResource;
					ReadMore();
				}
			};
		}

		/// <summary>
		/// Same as the other constructor, except this handler awaits ReadMore.
		/// </summary>
		public SummaryTile(ObservableCollection<PatientEducationalResource> resourceList, string pageNo)
		{
			InitializeComponent();
			CtrlDocuments.ItemsSource = resourceList;
			CtrlDocuments.ItemTapped += async (object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e) =>
			{
				CtrlDocuments.SelectedItem = null;
				if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
				{
					return;
				}
				else
				{
					MyWellness.VMPatientEducationalResourceStatic.SelectedPatientEducationalResource = e.ItemData as PatientEducationalResource;
					await ReadMore();
				}
			};
		}
	}
}
