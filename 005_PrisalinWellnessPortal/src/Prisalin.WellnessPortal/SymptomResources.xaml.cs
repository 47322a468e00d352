/*
 * Shows a diagnosis name and a fixed list of four education sources, then opens the tapped source
 * for that name. The constructor writes the name into the DxDescription label and binds the list.
 * The tap handler reads that label back as its search term, so the label is the only state the two
 * methods share. Each entry's PictureURL string doubles as the key the handler switches on.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls;
using Prisalin.WellnessPortal.MyHelper;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal
{
    public partial class SymptomResources
    {

        /// <summary>
        /// Returns to the previous page by popping this one from the navigation stack.
        /// </summary>
        private async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        public SymptomResources(Diagnosis diagnosis)
        {
            InitializeComponent();

            DxDescription.Text = diagnosis.DiagnoseName;


            // PictureURL values must match the case labels in ResourcesListView_ItemTapped, since
            // an entry with any other value does nothing when tapped.
            var educationSources = new List<SymptonEducation>
            {
                new SymptonEducation
                {
                    DisplayName = "National Library of Medicine",
                    PictureURL = "nlm",

                },
                new SymptonEducation
                {
                    DisplayName = "Mayo Clinic",
                    PictureURL = "myoclinic"

                },
                new SymptonEducation
                {
                    DisplayName = "Wikipedia",
                    PictureURL = "wiki",
                },
                 new SymptonEducation
                {
                    DisplayName = "Merck Manuals",
                    PictureURL = "merck",
                }

            };

            ResourcesListView.ItemsSource = educationSources;

        }

        private async void ResourcesListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            
            var data = e.ItemData as SymptonEducation;

            // Only spaces are escaped, so "Type 2 diabetes" becomes "Type%202%20diabetes" before
            // being appended to a URL.
            var sickness = DxDescription.Text.Replace(" ", "%20");

            switch (data.PictureURL)
            {
                case "nlm":
                    // This branch gets the unescaped label text, because it builds no URL here.
                    ViewSummaryResource resource = new ViewSummaryResource(DxDescription.Text);
                    await Navigation.PushAsync(resource);
                    break;

                case "myoclinic":
                    // SystemPreferred opens the system's in-app browser where the platform offers
                    // one, with the page title shown.
                    await Browser.OpenAsync("https://www.mayoclinic.org/search/search-results?q=" + sickness, new BrowserLaunchOptions { LaunchMode = BrowserLaunchMode.SystemPreferred, TitleMode = BrowserTitleMode.Show });
                    break;

                case "wiki":
                    await Browser.OpenAsync("https://en.wikipedia.org/wiki/" + sickness, new BrowserLaunchOptions { LaunchMode = BrowserLaunchMode.SystemPreferred, TitleMode = BrowserTitleMode.Show });
                    break;

                case "merck":
                    string url = "https://www.merckmanuals.com/home/SearchResults?query=" + sickness;
                    await Browser.OpenAsync(url, new BrowserLaunchOptions { LaunchMode = BrowserLaunchMode.SystemPreferred, TitleMode = BrowserTitleMode.Show });
                    break;
            }
        }
    }
}
