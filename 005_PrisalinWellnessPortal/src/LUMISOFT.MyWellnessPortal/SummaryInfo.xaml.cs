/*
 * Builds the page in code from the shared patient health data: a table under an "Educational
 * Resources" root with problem descriptions first, then medication brand names. Tapping a cell
 * runs a command that passes that cell's text, a type label and "en" to ShowDetail.
 */
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
	public partial class SummaryInfo : ContentPage
	{
		public SummaryInfo()
		{
			loadSummary();
		}
		void loadSummary()
		{

			TableSection section = new TableSection();
			// Each medication becomes one cell; the lambda captures that loop item, so every cell
			// sends its own brand name.
			foreach (var edu in MyWellness.VMPatientHealthStatic.PatientHealth.Medication)
			{
				var item = new TextCell
				{

					Text = edu.DrugBrandName,
					Command = new Command(async () =>
					{
						ShowDetail(edu.DrugBrandName, "Drug", "en");
					})
				};
				section.Add(item);
			}
			TableSection section2 = new TableSection();
			foreach (Problem row in MyWellness.VMPatientHealthStatic.PatientHealth.Problem)
			{


				var item2 = new TextCell
				{
					Text = row.Description,
					Command = new Command(async () =>
					{
						ShowDetail(row.Description, "problem", "en");
					})
				};

				section2.Add(item2);
			}
			var model = new TableRoot("Educational Resources")
			{
				section2,
				section,
			};
			StackLayout layout = new StackLayout();
			var tableView = new TableView
			{
				Root = model

			};
			// The table replaces the page content outright.
			Content = tableView;
		}

		public void ShowDetail(string drugid, string type, string lang)
		{
		}
	}
}
