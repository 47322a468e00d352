/*
 * Shows a lab assessment plan document on a page. The constructor builds the layout, adds a Close
 * button and starts loading. Loading parses the plan's JSON on a background thread, then fills a
 * web view with its HTML and a label with its description.
 */
using LUMISOFT.MyWellnessPortal.My_Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartDocumentDetail : ContentPage
    {
        private async void LoadDoc(LabAssessmentPlan plan)
        {
            LabDocumentDetails data = null;
            // Parsing runs off the UI thread, and the code after the await resumes on the page's
            // thread to set the controls.
            await Task.Run(() =>
            {
                data = JsonConvert.DeserializeObject<LabDocumentDetails>(plan.JSONData);
            });


            HtmlWebViewSource source = new HtmlWebViewSource();
            source.Html = data.AssessmentPlanHtml;
            AssessmentPlan.Source = source;

            Data.Text = data.Description;
        }

        public ChartDocumentDetail(LabAssessmentPlan plan)
        {
            InitializeComponent();

            ToolbarItems.Add(new ToolbarItem
            {
                Text = "Close",
                Priority = 1,
                Command = new Command(async () =>
                {
                    // Close removes this page from the navigation stack.
                    await Navigation.PopAsync();
                })
            });

            // LoadDoc is not awaited, so the page can appear before its content is filled in.
            LoadDoc(plan);
        }
    }
}
