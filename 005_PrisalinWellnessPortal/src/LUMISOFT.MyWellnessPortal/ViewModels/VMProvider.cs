/*
 * Keeps the signed-in provider's state for the views: the selected provider, its practice
 * locations, its patient list, a patient's care team and a busy flag. The patient list comes from
 * the practice-user view model's filter and is copied into the bound collection. A provider's
 * complete profile is fetched from the API, and the first profile entry's JSON is kept in
 * SelectedVC24Doctor. LoadProviderProfile needs SelectedProvider set first: it fetches that
 * provider's profile behind a loading HUD, replaces SelectedProvider and pushes the profile page.
 * The care team is loaded only with internet access and is replaced on the main thread.
 */
using LUMISOFT.MyWellnessPortal.Model;
using MvvmHelpers;
using Newtonsoft.Json;
using Plugin.Hud;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyModels.ProviderToken;
using Prisalin.WellnessPortal.MyViews.ProviderDetails;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    /// <summary>
    /// The signed-in provider (or nurse), its practice locations, its patients, and the providers a patient sees.
    /// </summary>
    public class VMProvider : BaseViewModel
    {
        /// <summary>
        /// Read by LoadProviderProfile for its ProviderId, then replaced there by the complete
        /// profile; the setter notifies bindings.
        /// </summary>
        Provider _SelectedProvider;
        public Provider SelectedProvider { get => _SelectedProvider; set { _SelectedProvider = value; OnPropertyChanged(nameof(SelectedProvider)); } }

        IEnumerable<PracticeLocation> _PracticeLocations;
        public IEnumerable<PracticeLocation> PracticeLocations { get => _PracticeLocations; set { _PracticeLocations = value; OnPropertyChanged(nameof(PracticeLocations)); } }

        /// <summary>
        /// Plain auto-property: setting it raises no change notification.
        /// </summary>
        public PracticeLocation ActivePracticeLocation { get; set; }

        /// <summary>
        /// Starts as an empty collection, so the Clear/Add in GetPatientList never meets null.
        /// </summary>
        ObservableCollection<ProviderPatientList> _ProvidersPatientList = new ObservableCollection<ProviderPatientList>();
        public ObservableCollection<ProviderPatientList> ProvidersPatientList { get => _ProvidersPatientList; set { _ProvidersPatientList = value; OnPropertyChanged(nameof(ProvidersPatientList)); } }

        /// <summary>
        /// Get-only and filled in place, so views keep binding to the same instance.
        /// </summary>
        public ObservableCollection<Provider> CareTeamMemberList { get; } = new ObservableCollection<Provider>();

        bool _IsActive;
        public bool IsActive { get => _IsActive; set { _IsActive = value; OnPropertyChanged(nameof(IsActive)); } }

        /// <summary>The profile of the provider loaded last: its ProfileJson holds the education details.</summary>
        public VC24Doctor SelectedVC24Doctor { get; set; }

        /// <summary>The signed-in provider's patients (page 1 is all of them).</summary>
        public async Task<ObservableCollection<ProviderPatientList>> GetPatientList(int page)
        {
            IsActive = true;
            // An empty filter text is passed; a null answer is treated as no patients, so the list
            // is cleared rather than left with stale rows.
            var patients = await MyWellness.VMPracticeUserStatic.FilterPatientList("") ?? new ObservableCollection<ProviderPatientList>();
            // Clearing and refilling instead of assigning keeps the bound instance; the method
            // returns that same instance.
            ProvidersPatientList.Clear();
            foreach (var patient in patients)
                ProvidersPatientList.Add(patient);
            IsActive = false;
            return ProvidersPatientList;
        }

        public async Task<Provider> LoadProviderCompleteDetails(long providerId)
        {
            // A null or non-success response yields null, which LoadProviderProfile treats as a
            // failure.
            var response = await MyWellness.apiClient.GetAsync("/api/View_FindProvider/ProviderCompleteProfile?ProviderID=" + providerId);
            if (response == null || !response.IsSuccessStatusCode)
                return null;
            var provider = JsonConvert.DeserializeObject<Provider>(await response.Content.ReadAsStringAsync());
            // SelectedVC24Doctor is replaced even when the provider or its profile list is
            // missing; ProfileJson is then null.
            SelectedVC24Doctor = new VC24Doctor { ProfileJson = provider?.ProviderProfile?.FirstOrDefault()?.ProfileJSON };
            return provider;
        }

        /// <summary>"My Basic Profile": the signed-in provider's full profile.</summary>
        public async Task LoadProviderProfile()
        {
            // The HUD is dismissed before either the alert or the navigation runs.
            CrossHud.Current.Show("Loading your Profile\nPlease wait...");
            var provider = await LoadProviderCompleteDetails(SelectedProvider.ProviderId);
            CrossHud.Current.Dismiss();
            if (provider == null)
            {
                await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "Your profile could not be loaded", "OK");
                return;
            }
            SelectedProvider = provider;
            await Application.Current.MainPage.Navigation.PushAsync(new ControlContainer(new ProviderCompleteProfile(provider), "My Basic Profile"));
        }

        public async Task LoadMyCareTeam(long patientDemographicsID, string offlineMessage)
        {
            // Offline: the alert is queued on the main thread and the method returns before
            // IsActive is set, leaving the list as it was.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, offlineMessage, "OK"));
                return;
            }
            IsActive = true;
            var response = await MyWellness.apiClient.GetAsync("/api/View_FindProvider/MyCareTeam?PatientDemographicsID=" + patientDemographicsID);
            // A failed response leaves the previous care team in place.
            if (response != null && response.IsSuccessStatusCode)
            {
                var providers = JsonConvert.DeserializeObject<List<Provider>>(await response.Content.ReadAsStringAsync());
                // The bound collection is changed on the main thread; IsActive is cleared right
                // after queuing, so it can turn false before this update runs.
                Device.BeginInvokeOnMainThread(() =>
                {
                    CareTeamMemberList.Clear();
                    foreach (var provider in providers)
                        CareTeamMemberList.Add(provider);
                });
            }
            IsActive = false;
        }
    }

    public class VC24Doctor
    {
        public string ProfileJson { get; set; }
    }
}
