/*
 * Shows the selected patient's care team from the shared static provider view model, and opens a
 * provider's full profile when a list entry is tapped. The constructor clears the shared list and
 * then starts a background load, toggling a shimmer on the UI thread around it. OnAppearing binds
 * the page to that same view model, so the list fills in as the load completes. A tap fetches the
 * provider's complete profile from the mobile API into SelectedProvider before pushing the profile
 * page.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LUMISOFT.MyWellnessPortal.Model;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyViews.ProviderDetails;
using Prisalin.WellnessPortal.Templates.Providers;
using Newtonsoft.Json;
using Plugin.Hud;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Shimmer;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// Class Name: MyCareTeam
    /// Summary: Gets the MyCareTeam from the ViewModel. enables users to access other providers.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCareTeam : ContentPage
    {       
        /// <summary>
        /// Set from the constructor argument, which defaults to "Provider".
        /// </summary>
        public string mode { get; set; }
        public MyCareTeam(string Mode = "Provider")
        {
            InitializeComponent();
            mode = Mode;
            // The list is static and shared, so clearing it first keeps members from an earlier
            // load from showing while this patient's load runs.
            MyWellness.VMProviderStatic.CareTeamMemberList.Clear();
            CareTeamList.ItemTapped += CareTeamList_ItemTapped;
            ToolbarItem closeToolbarItem = new ToolbarItem
            {
                Text = "Close",
                Priority = 1,
                Command = new Command(async () =>
                {
                   await this.Navigation.PopAsync();
                })
            };
            ToolbarItems.Add(closeToolbarItem);
            // The load runs off the UI thread so construction returns at once; shimmer changes are
            // sent back to the main thread because UI properties must be set there.
            System.Threading.Tasks.Task.Run(async delegate
            {
                Device.BeginInvokeOnMainThread(() => shimmer.IsActive = true);
                // Loads by the currently selected patient's demographics ID; the second argument
                // is a message string handed to the view model.
                await MyWellness.VMProviderStatic.LoadMyCareTeam(MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID, "My Care Team requires an internet connection");
                Device.BeginInvokeOnMainThread(() => shimmer.IsActive = false);
            });
        }
        private async void CareTeamList_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.ItemData != null)
                {
                    // LoadProviderCompleteDetails returns null on any failure, so SelectedProvider
                    // can end up null.
                    LUMISOFT.MyWellnessPortal.Model.Provider ProviderDetails = await LoadProviderCompleteDetails((e.ItemData as LUMISOFT.MyWellnessPortal.Model.Provider).ProviderId);
                    MyWellness.VMProviderStatic.SelectedProvider = ProviderDetails;

                    LUMISOFT.MyWellnessPortal.Model.Provider provider = e.ItemData as LUMISOFT.MyWellnessPortal.Model.Provider;

                    // Navigation depends on the tapped list item's ProviderProfile, not on the
                    // fetched details, and the profile page is built from that list item.
                    if (provider.ProviderProfile != null)
                    {
                        await Application.Current.MainPage.Navigation.PushAsync(new ControlContainer(new ProviderCompleteProfile(provider), "My Profile"));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Rebinding on every appearance points the page at the shared view model whose
            // CareTeamMemberList the constructor fills.
            base.BindingContext = MyWellness.VMProviderStatic;
        }

        /// <summary>
        /// Returns the deserialized provider, or null if the request or parsing throws; the HUD
        /// stays up for the whole call and is dismissed on both paths.
        /// </summary>
        private async Task<LUMISOFT.MyWellnessPortal.Model.Provider> LoadProviderCompleteDetails(long ProviderID)
        {
            CrossHud.Current.Show(null, -1f, Plugin.Hud.Abstractions.MaskType.Clear);
            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MyWellness.access_token.access_token);
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // For example, ProviderID 42 gives MobileApiURI followed by
                // "/api/View_FindProvider/ProviderCompleteProfile?ProviderID=42".
                string uri = MyWellness.MobileApiURI + "/api/View_FindProvider/ProviderCompleteProfile?ProviderID=" + ProviderID.ToString();
                string ProviderJsonString = await httpClient.GetStringAsync(uri);
                string jsonString = ProviderJsonString;
                LUMISOFT.MyWellnessPortal.Model.Provider result = null;
                // Parsing the JSON on a pool thread keeps that work off the caller's thread.
                await System.Threading.Tasks.Task.Run(delegate
                {
                    result = JsonConvert.DeserializeObject<LUMISOFT.MyWellnessPortal.Model.Provider>(jsonString);
                });
                CrossHud.Current.Dismiss();
                return result;
            }
            catch
            {
                CrossHud.Current.Dismiss();
                return null;
            }
        }
    }
}
