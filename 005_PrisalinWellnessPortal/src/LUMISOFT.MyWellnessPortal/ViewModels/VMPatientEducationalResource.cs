/*
 * Loads a patient's internet and multimedia resources and the list of languages through the app's
 * API client, and looks up translations of a text. Each list is filled in place through Fill and
 * Get, so a failed fetch keeps its previous contents, while MySummary is replaced whole through
 * its setter. GetNativeLanguageResource always returns an object, a placeholder when nothing is
 * found.
 */
using LUMISOFT.MyWellnessPortal.Model;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    /// <summary>
    /// Health education: the patient's summary resources, the internet and multimedia resources, the languages
    /// a resource can be read in, and translations into them.
    /// </summary>
    public class VMPatientEducationalResource : BaseViewModel
    {
        ObservableCollection<PatientEducationalResource> _MySummary = new ObservableCollection<PatientEducationalResource>();
        public ObservableCollection<PatientEducationalResource> MySummary { get => _MySummary; set { _MySummary = value; OnPropertyChanged(nameof(MySummary)); } }

        public ObservableCollection<PatientEducation> MyInternetResourcesList { get; } = new ObservableCollection<PatientEducation>();
        public ObservableCollection<PatientEducation> MyMultimediaList { get; } = new ObservableCollection<PatientEducation>();
        public ObservableCollection<LanguageList> Languages { get; } = new ObservableCollection<LanguageList>();

        public PatientEducation SelectedPatientEducation { get; set; }
        public PatientEducationalResource SelectedPatientEducationalResource { get; set; }

        /// <summary>
        /// Declared async void, so callers cannot await it; the three fetches run one after another
        /// and need a selected patient.
        /// </summary>
        public async void LoadResources()
        {
            var patient = "?PatientDemographicsID=" + MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
            await Fill(MyInternetResourcesList, "/api/InternetResources" + patient);
            await Fill(MyMultimediaList, "/api/MultimediaResources" + patient);
            await Fill(Languages, "/api/Languages");
        }

        static async Task Fill<T>(ObservableCollection<T> list, string uri)
        {
            var items = await Get<T>(uri);
            // A null result means the request failed, so the earlier items stay rather than being
            // cleared.
            if (items == null)
                return;
            // Clear followed by one Add per item raises a reset, then one add notification per
            // item to bound lists.
            list.Clear();
            foreach (var item in items)
                list.Add(item);
        }

        static async Task<List<T>> Get<T>(string uri)
        {
            // Returns null when there is no API client, no response or a non-success status;
            // otherwise the body is read as a JSON array.
            if (MyWellness.apiClient == null)
                return null;
            var response = await MyWellness.apiClient.GetAsync(uri);
            if (response == null || !response.IsSuccessStatusCode)
                return null;
            return JsonConvert.DeserializeObject<List<T>>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>The text in the given language, as the translation service stored it.</summary>
        public async Task<ResourceTranslation> GetNativeLanguageResource(string language, string text)
        {
            // Both values are escaped, so the text "Take with food" becomes
            // Text=Take%20with%20food.
            var found = await Get<ResourceTranslation>($"/api/Translations?Language={Uri.EscapeDataString(language)}&Text={Uri.EscapeDataString(text)}");
            // Takes the first match; when there is none, or the request failed, it echoes the
            // language and text with "No Resource Found".
            return found?.FirstOrDefault() ?? new ResourceTranslation { Language = language, Text = text, Translation = "No Resource Found" };
        }
    }

    public class ResourceTranslation
    {
        public string Language { get; set; }
        public string Text { get; set; }
        public string Translation { get; set; }
    }
}
